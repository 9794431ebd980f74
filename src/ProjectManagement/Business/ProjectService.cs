/*
 * Looks up one project, matching both application and id, so a project id sent with another
 * application's id yields null.
 */
using GALREVAN.Framework.ApiUtils;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.ProjectManagement.Business
{
    public class ProjectService : IProjectService
    {
        private readonly ProjectMngDbContext _dbContext;

        public ProjectService(ProjectMngDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task<Project> FindAsync(Guid applicationId, Guid id, UserInfo user) =>
            _dbContext.Projects.FirstOrDefaultAsync(x => x.ApplicationId == applicationId && x.Id == id);
    }
}
