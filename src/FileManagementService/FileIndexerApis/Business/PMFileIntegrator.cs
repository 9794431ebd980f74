/*
 * Gives each project or task one folder id and a matching directory
 * {FileService:Root}/{applicationId}/{folderId}, and stores the id on the item. The bulk methods
 * load every item of one application from one table and pass each one to the single-item method. A
 * folder id is made only when the item has none, so repeated calls reuse the same directory.
 */
using GALREVAN.Framework.ApiUtils;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace GALREVAN.IntegratedProjectManagement.Business
{
    /// <summary>
    /// The file service keeps folders as directories {FileService:Root}/{applicationId}/{folderId}.
    /// </summary>
    public class PMFileIntegrator : IPMFileIntegrator
    {
        private readonly ProjectMngDbContext _dbContext;
        private readonly IConfiguration _configuration;

        public PMFileIntegrator(ProjectMngDbContext dbContext, IConfiguration configuration)
        {
            _dbContext = dbContext;
            _configuration = configuration;
        }

        public async Task<Guid?> CreateOrUpdateFolderInFileServiceAsync(Guid applicationId, EntityBase item, UserInfo user)
        {
            if (item == null)
            {
                return null;
            }

            // Keeps an existing id, so for root /data, application A and a stored id F the path
            // stays /data/A/F on every call.
            item.FolderId ??= Guid.NewGuid();
            // CreateDirectory does nothing when the directory already exists.
            Directory.CreateDirectory(Path.Combine(_configuration["FileService:Root"], applicationId.ToString(),
                item.FolderId.ToString()));
            // Runs after the directory is made, so if CreateDirectory throws, this call saves no
            // folder id.
            await _dbContext.SaveChangesAsync();
            return item.FolderId;
        }

        public Task GenerateFoldersForProjects(Guid applicationId) => GenerateFolders(applicationId, _dbContext.Projects);

        public Task GenerateFoldersForTasks(Guid applicationId) => GenerateFolders(applicationId, _dbContext.Tasks);

        private async Task GenerateFolders<T>(Guid applicationId, IQueryable<T> items) where T : EntityBase
        {
            // ToListAsync loads the whole list first; the loaded items are tracked, so each item's
            // save stores its new FolderId.
            foreach (var item in await items.Where(x => x.ApplicationId == applicationId).ToListAsync())
            {
                await CreateOrUpdateFolderInFileServiceAsync(applicationId, item, null);
            }
        }
    }
}
