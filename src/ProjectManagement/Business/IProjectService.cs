using GALREVAN.Framework.ApiUtils;
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.ProjectManagement.Business
{
    public interface IProjectService
    {
        /// <summary>
        /// The project of that application with that id, or null.
        /// </summary>
        Task<Project> FindAsync(Guid applicationId, Guid id, UserInfo user);
    }
}
