// Stand-in for the sign-in service, which is not rebuilt here: the caller's application is taken
// from the X-Application-Id request header, as a gateway forwards it after sign-in.
using Microsoft.AspNetCore.Http;

namespace GALREVAN.Framework.ApiUtils
{
    /// <summary>
    /// The calling user.
    /// </summary>
    public class UserInfo
    {
        public UserInfo(HttpRequest request)
        {
            Guid.TryParse(request.Headers["X-Application-Id"], out var applicationId);
            ApplicationId = applicationId;
        }

        /// <summary>The caller's application; Guid.Empty when the header is absent.</summary>
        public Guid ApplicationId { get; }
    }
}
