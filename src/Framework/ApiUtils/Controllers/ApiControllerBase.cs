using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace GALREVAN.Framework.ApiUtils.Controllers
{
    public abstract class ApiControllerBase : ControllerBase
    {
        protected readonly ILogger Logger;

        protected ApiControllerBase(ILogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Runs the function for the caller and the query parameter applicationId (null when absent
        /// or no Guid). An IActionResult is returned as it is, any other result as Ok (204 for null).
        /// </summary>
        protected async Task<IActionResult> ExecuteFunction<T>(Func<UserInfo, Guid?, Task<T>> function)
        {
            Guid? applicationId = Guid.TryParse(Request.Query["applicationId"], out var id) ? id : null;
            var result = await function(new UserInfo(Request), applicationId);
            return result as IActionResult ?? Ok(result);
        }
    }
}
