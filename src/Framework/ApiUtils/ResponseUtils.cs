using GALREVAN.Framework.Common.Responses;
using Microsoft.AspNetCore.Mvc;

namespace GALREVAN.Framework.ApiUtils
{
    public static class ResponseUtils
    {
        /// <summary>
        /// Answers 200 with the updated id, a Guid or a job id, as text.
        /// </summary>
        public static ActionResult CreateUpdateResult(object id) =>
            new OkObjectResult(new ResponseUpdateMulti { Ids = new List<string> { id.ToString() } });
    }
}
