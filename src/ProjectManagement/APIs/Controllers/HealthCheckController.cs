/*
 * Exposes two versioned GET health endpoints: one returns a greeting with the running assembly's
 * version, the other compares migrations compiled into the assembly against those recorded in the
 * database history and reports the counts.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using GALREVAN.ProjectManagement.DB;
using System.Linq;
using System.Reflection;

namespace GALREVAN.ProjectManagement.APIs.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("v{api-version:apiVersion}/health")]
    public class HealthCheckController : ControllerBase
    {
        private readonly ProjectMngDbContext _dbContext;

        public HealthCheckController(ProjectMngDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        [HttpGet("check")]
        public IActionResult IsAlive()
        {
            // Only reads assembly metadata, so this endpoint never touches the database.
            return Ok($"Hello, I'm Project management - v{Assembly.GetExecutingAssembly().GetName().Version}");
        }

        [HttpGet("dbcheck")]
        public IActionResult IsDbAlive()
        {
            var migrationsAssembly = _dbContext.GetService<Microsoft.EntityFrameworkCore.Migrations.IMigrationsAssembly>();
            var historyRepository = _dbContext.GetService<Microsoft.EntityFrameworkCore.Migrations.IHistoryRepository>();

            var allMigrations = migrationsAssembly.Migrations.Keys;
            // Reading the migration history table is the step that actually queries the database.
            var appliedMigrations = historyRepository.GetAppliedMigrations().Select(r => r.MigrationId);
            // Pending means compiled but not yet recorded, e.g. 5 total and 4 applied gives 1
            // pending; applied IDs missing from the assembly are not counted here.
            var pendingMigrations = allMigrations.Except(appliedMigrations);

            return Ok($"Migration total {allMigrations.Count()},  applied {appliedMigrations.Count()}, pending {pendingMigrations.Count()}.");
        }
    }
}
