/*
 * Integration tests that run the file indexer API over HTTP against one temporary SQLite file and
 * folder root shared by all tests. Each test seeds rows under a fresh application id, calls the
 * folder endpoints or triggers a job, and checks that both the stored FolderId and its directory
 * exist.
 */
using System.Net;
using System.Net.Http.Json;
using GALREVAN.FileManagementService.FileIndexerApis.Controllers;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.ProjectManagement.APIs.Controllers;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GALREVAN.Tests
{
    public class FolderTests
    {
        /// <summary>
        /// Static fields initialize in the order written, so Root is set before Start uses it and
        /// Factory before Client.
        /// </summary>
        private static readonly string Root = Directory.CreateTempSubdirectory().FullName;
        private static readonly WebApplicationFactory<FolderController> Factory = Start();
        private static readonly HttpClient Client = Factory.CreateClient();

        private static WebApplicationFactory<FolderController> Start()
        {
            // The first factory is thrown away; only building its host matters, and the second
            // host reuses the database file it prepared.
            var db = $"Data Source={Path.Combine(Root, "projectmng.db")}";
            // The project management API applies the migrations at its start.
            _ = new WebApplicationFactory<HealthCheckController>()
                .WithWebHostBuilder(b => b.UseSetting("ConnectionStrings:ProjectMng", db)).Services;
            // FileService:Root points at Root, so folders land in Root/app/folder.
            return new WebApplicationFactory<FolderController>().WithWebHostBuilder(b =>
                b.UseSetting("ConnectionStrings:ProjectMng", db).UseSetting("FileService:Root", Root));
        }

        /// <summary>
        /// A new application id per call keeps the tests apart in the shared database. The second
        /// project means the checks for every project cover two rows.
        /// </summary>
        private static (Guid App, Guid Project, Guid Task) Seed()
        {
            using var scope = Factory.Services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<ProjectMngDbContext>();
            var app = Guid.NewGuid();
            var project = new Project { Id = Guid.NewGuid(), ApplicationId = app };
            var task = new ProjectTask { Id = Guid.NewGuid(), ApplicationId = app };
            db.AddRange(project, new Project { Id = Guid.NewGuid(), ApplicationId = app }, task);
            db.SaveChanges();
            return (app, project.Id, task.Id);
        }

        // Whether every project, and every task, of the application has its folder.
        private static (bool Projects, bool Tasks) HaveFolders(Guid app)
        {
            using var scope = Factory.Services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<ProjectMngDbContext>();
            // Needs both a stored FolderId and the directory; All returns true when the
            // application has no items of that kind.
            bool All(IEnumerable<EntityBase> items) => items.Where(x => x.ApplicationId == app).All(x =>
                x.FolderId != null && Directory.Exists(Path.Combine(Root, app.ToString(), x.FolderId.ToString())));
            return (All(db.Projects.ToList()), All(db.Tasks.ToList()));
        }

        private static Task<HttpResponseMessage> PutAsync(string url, Guid? app = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, url);
            // With app null the header value is empty, so the caller's application parses as
            // Guid.Empty.
            request.Headers.Add("X-Application-Id", app.ToString());
            return Client.SendAsync(request);
        }

        /// <summary>
        /// Throws on a non-success status, and Single expects exactly one id.
        /// </summary>
        private static async Task<string> IdAsync(Task<HttpResponseMessage> response) =>
            (await (await response).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<ResponseUpdateMulti>()).Ids.Single();

        [Fact]
        public async Task ProjectGetsOneFolderOfTheCallersApplication()
        {
            var (app, project, _) = Seed();
            // The second call must return the same id, because an existing FolderId is kept.
            var folder = await IdAsync(PutAsync($"/v1/projects/{project}/folders", app));
            Assert.True(Directory.Exists(Path.Combine(Root, app.ToString(), folder)));
            Assert.Equal(folder, await IdAsync(PutAsync($"/v1/projects/{project}/folders", app)));
        }

        [Fact]
        public async Task TaskGetsAFolderOfTheApplicationInTheQuery()
        {
            var (app, _, task) = Seed();
            // The header carries a random application, but the folder is expected under the one in
            // the query.
            var folder = await IdAsync(PutAsync($"/v1/tasks/{task}/folders?applicationId={app}", Guid.NewGuid()));
            Assert.True(Directory.Exists(Path.Combine(Root, app.ToString(), folder)));
        }

        [Theory]
        [InlineData("project-folder-creator", true, false)]
        [InlineData("task-folder-creator", false, true)]
        [InlineData("project-task-folder-creator", true, true)]
        public async Task TriggeredJobGivesEachItemItsFolder(string creator, bool projects, bool tasks)
        {
            // For task-folder-creator the expected pair is (false, true): this fresh application's
            // projects must still have no folders.
            var app = Seed().App;
            var job = await IdAsync(PutAsync($"/v1/file-integrator/{creator}/trigger-job?applicationId={app}"));
            // Polls up to 100 times at 100 ms, about 10 seconds in all.
            for (var i = 0; i < 100; i++)
            {
                if (await Client.GetStringAsync($"/v1/file-integrator/job/{job}") == "Succeeded"
                    && HaveFolders(app) == (projects, tasks))
                {
                    return;
                }
                await Task.Delay(100);
            }
            Assert.Fail($"job {job}: {HaveFolders(app)}");
        }

        [Fact]
        public async Task MistakesAnswerHarmlessly()
        {
            // A project seeded under another application is not found, which gives 204; a
            // malformed id gives 400, and an unknown job id gives 204.
            Assert.Equal(HttpStatusCode.NoContent,
                (await PutAsync($"/v1/projects/{Seed().Project}/folders", Guid.NewGuid())).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest,
                (await PutAsync("/v1/projects/not-a-guid/folders")).StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, (await Client.GetAsync("/v1/file-integrator/job/12345")).StatusCode);
        }
    }
}
