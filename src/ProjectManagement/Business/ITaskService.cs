using GALREVAN.Framework.ApiUtils;
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.ProjectManagement.Business
{
    public interface ITaskService
    {
        /// <summary>
        /// The task of that application with that id, or null.
        /// </summary>
        Task<ProjectTask> FindAsync(Guid applicationId, Guid id, UserInfo user);
    }
}
