using GALREVAN.Framework.ApiUtils;
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.IntegratedProjectManagement.Business
{
    /// <summary>
    /// Keeps a folder in the file service for each project and task.
    /// </summary>
    public interface IPMFileIntegrator
    {
        /// <summary>
        /// Makes sure the item has its folder and returns the folder id; null for a null item.
        /// </summary>
        Task<Guid?> CreateOrUpdateFolderInFileServiceAsync(Guid applicationId, EntityBase item, UserInfo user);

        Task GenerateFoldersForProjects(Guid applicationId);

        Task GenerateFoldersForTasks(Guid applicationId);
    }
}
