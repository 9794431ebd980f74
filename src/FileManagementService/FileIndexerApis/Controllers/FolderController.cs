/*
 * Exposes HTTP endpoints that create or update a file-service folder for one project or task,
 * start Hangfire background jobs that generate folders in bulk, and report a job's state. The
 * folder actions run their bodies through the base class's ExecuteFunction, which supplies the
 * caller and an optional application id. When that id is null, the user's own ApplicationId is
 * used instead. The single-item endpoints load the entity first and then pass it to the file
 * integrator. The trigger endpoints return a Hangfire job id as soon as the job is queued, without
 * waiting for it to run.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Hangfire;
using Hangfire.Storage;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.IntegratedProjectManagement.Business;
using GALREVAN.ProjectManagement.Business;
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.FileManagementService.FileIndexerApis.Controllers
{
    /// <summary>
    /// Routes beginning with "/" are not combined with this controller prefix in ASP.NET Core, so
    /// the project and task folder endpoints sit at /v1/projects/... and /v1/tasks/.... The job
    /// endpoints sit under /v1/file-integrator/.
    /// </summary>
    [ApiVersion("1.0")]
    [Route("v{api-version:apiVersion}/file-integrator")]
    [ApiController]
    public class FolderController: ApiControllerBase
    {
        private readonly IProjectService _projectService;
        private readonly ITaskService _taskService;
        /// <summary>
        /// Performs the file-service work for both the direct calls and the queued jobs.
        /// </summary>
        private readonly IPMFileIntegrator _fileIntegrator;
        
        /// <summary>
        /// The logger goes to the base class; the other dependencies are kept for the action
        /// bodies.
        /// </summary>
        public FolderController(IProjectService projectService, ITaskService taskService, IPMFileIntegrator fileIntegrator, ILogger<FolderController> logger)
            : base(logger)
        {
            _projectService = projectService;
            _taskService = taskService;
            _fileIntegrator = fileIntegrator;
        }

        
        /// <summary>
        /// /v1/projects/{projectId}/folders
        /// </summary>
        /// <response code="200">Returns the newly created item</response>
        [HttpPut]
        [Route("/v{api-version:apiVersion}/projects/{projectId}/folders")]
        [ProducesResponseType(typeof(ResponseUpdateMulti), 200)]
        public async Task<IActionResult> CreateOrUpdateFolderForProject(Guid projectId) =>
            await ExecuteFunction<ActionResult>(async (user, appId) =>
            {
                // Worked case: with appId null and user.ApplicationId X, the project is both
                // looked up and foldered under X.
                var applicationId = appId ?? user.ApplicationId;
                var project = await _projectService.FindAsync(applicationId, projectId, user);
                var folderId = await _fileIntegrator.CreateOrUpdateFolderInFileServiceAsync(applicationId, project,
                    user);

                // When the integrator yields no folder id, the lambda returns null rather than an
                // update result.
                return folderId == null ? null : ResponseUtils.CreateUpdateResult(folderId.Value);
            });
        
        /// <summary>
        /// /v1/tasks/{taskId}/folders
        /// </summary>
        /// <response code="200">Returns the newly created item</response>
        [HttpPut]
        [Route("/v{api-version:apiVersion}/tasks/{taskId}/folders")]
        [ProducesResponseType(typeof(ResponseUpdateMulti), 200)]
        public async Task<IActionResult> CreateOrUpdateFolderForTask(Guid taskId) =>
            await ExecuteFunction<ActionResult>(async (user, appId) =>
            {
                var applicationId = appId ?? user.ApplicationId;
                var task = await _taskService.FindAsync(applicationId, taskId, user);
                var folderId = await _fileIntegrator.CreateOrUpdateFolderInFileServiceAsync(applicationId, task,
                    user);

                return folderId == null ? null : ResponseUtils.CreateUpdateResult(folderId.Value);
            });

        /// <summary>
        /// project-folder-creator/trigger-job
        /// </summary>
        /// <response code="200">Returns the newly created item</response>
        [HttpPut]
        [Route("project-folder-creator/trigger-job")]
        [ProducesResponseType(typeof(ResponseUpdateMulti), 200)]
        public async Task<IActionResult> TriggerProjectFolderJob() =>
            await ExecuteFunction<ActionResult>(async (user, appId) =>
            {
                var applicationId = appId ?? user.ApplicationId;
                // Hangfire stores the method and the applicationId value at enqueue time, not the
                // integrator instance. A worker later resolves an IPMFileIntegrator and runs the
                // call.
                var jobId = BackgroundJob.Enqueue(() => _fileIntegrator.GenerateFoldersForProjects(applicationId));
                return ResponseUtils.CreateUpdateResult(jobId);
            });


        /// <summary>
        /// task-folder-creator/trigger-job
        /// </summary>
        /// <response code="200">Returns the newly created item</response>
        [HttpPut]
        [Route("task-folder-creator/trigger-job")]
        [ProducesResponseType(typeof(ResponseUpdateMulti), 200)]
        public async Task<IActionResult> TriggerTaskFolderJob() =>
            await ExecuteFunction<ActionResult>(async (user, appId) =>
            {
                var applicationId = appId ?? user.ApplicationId;
                var jobId = BackgroundJob.Enqueue(() => _fileIntegrator.GenerateFoldersForTasks(applicationId));
                return ResponseUtils.CreateUpdateResult(jobId);
            });

        /// <summary>
        /// project-task-folder-creator/trigger-job
        /// </summary>
        /// <response code="200">Returns the newly created item</response>
        [HttpPut]
        [Route("project-task-folder-creator/trigger-job")]
        [ProducesResponseType(typeof(ResponseUpdateMulti), 200)]
        public async Task<IActionResult> TriggerProjectTaskJob() =>
            await ExecuteFunction<ActionResult>(async (user, appId) =>
            {
                var applicationId = appId ?? user.ApplicationId;
                // These are two independent jobs with no continuation between them, so the task
                // job is not ordered after the project job.
                BackgroundJob.Enqueue(() => _fileIntegrator.GenerateFoldersForProjects(applicationId));
                var taskJob = BackgroundJob.Enqueue(() => _fileIntegrator.GenerateFoldersForTasks(applicationId));
                // Only the task job's id is returned, so only that job can be polled through
                // GetJobInfo.
                return ResponseUtils.CreateUpdateResult(taskJob);
            });


        /// <summary>
        /// Takes a Hangfire job id, such as one returned by the trigger endpoints, and returns its
        /// current state name as a string.
        /// </summary>
        [HttpGet]
        [Route("job/{id}")]
        [ProducesResponseType(typeof(ResponseUpdateMulti), 200)]
        public async Task<IActionResult> GetJobInfo(string id) =>
            await ExecuteFunction<string>(async (user, applicationId) =>
            {
                // The using declaration disposes the storage connection when the lambda ends.
                using var connection = JobStorage.Current.GetConnection();
                var data = connection.GetJobData(id);
                // When no job data exists for the id, the result is null instead of a state.
                return data?.State;
            });
        
    }
}
