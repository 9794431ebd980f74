/*
 * Tests the project management API's health endpoints against a fresh temporary SQLite file.
 */
using GALREVAN.ProjectManagement.APIs.Controllers;
using GALREVAN.ProjectManagement.DB;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GALREVAN.Tests
{
    public class HealthCheckTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own host and
        /// database file.
        /// </summary>
        private readonly WebApplicationFactory<HealthCheckController> _factory =
            new WebApplicationFactory<HealthCheckController>().WithWebHostBuilder(b =>
                b.UseSetting("ConnectionStrings:ProjectMng", $"Data Source={Path.GetTempFileName()}"));

        [Fact]
        public async Task CheckSaysHello() =>
            Assert.Equal("Hello, I'm Project management - v1.0.0.0",
                await _factory.CreateClient().GetStringAsync("/v1/health/check"));

        [Fact]
        public async Task DbCheckCountsMigrationsAppliedAtStartAndHistoryRows()
        {
            var client = _factory.CreateClient();
            // Startup has applied the one migration, so none is pending.
            Assert.Equal("Migration total 1,  applied 1, pending 0.", await client.GetStringAsync("/v1/health/dbcheck"));

            using (var scope = _factory.Services.CreateScope())
            {
                // The interpolated values become SQL parameters. After this rewrite the history
                // holds one unknown row and Initial is missing, so Initial counts as pending while
                // the applied count stays 1.
                await scope.ServiceProvider.GetRequiredService<ProjectMngDbContext>().Database.ExecuteSqlAsync(
                    $"DELETE FROM __EFMigrationsHistory; INSERT INTO __EFMigrationsHistory VALUES ({"Unknown"}, {"0"})");
            }
            Assert.Equal("Migration total 1,  applied 1, pending 1.", await client.GetStringAsync("/v1/health/dbcheck"));
        }
    }
}
