/*
 * Looks up one task, matching both application and id, so a task id sent with another
 * application's id yields null.
 */
using GALREVAN.Framework.ApiUtils;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.ProjectManagement.Business
{
    public class TaskService : ITaskService
    {
        private readonly ProjectMngDbContext _dbContext;

        public TaskService(ProjectMngDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task<ProjectTask> FindAsync(Guid applicationId, Guid id, UserInfo user) =>
            _dbContext.Tasks.FirstOrDefaultAsync(x => x.ApplicationId == applicationId && x.Id == id);
    }
}
