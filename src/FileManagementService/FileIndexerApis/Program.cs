/*
 * Hosts the file indexer API over the project management SQLite database, with Hangfire keeping
 * jobs in memory and running them in this process.
 */
using GALREVAN.IntegratedProjectManagement.Business;
using GALREVAN.ProjectManagement.Business;
using GALREVAN.ProjectManagement.DB;
using Hangfire;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddApiVersioning().AddMvc();
builder.Services.AddDbContext<ProjectMngDbContext>(o => o.UseSqlite(builder.Configuration.GetConnectionString("ProjectMng")));
builder.Services.AddScoped<IProjectService, ProjectService>();
builder.Services.AddScoped<ITaskService, TaskService>();
// Scoped, so the services within one scope share one DbContext.
builder.Services.AddScoped<IPMFileIntegrator, PMFileIntegrator>();
builder.Services.AddHangfire(c => c.UseInMemoryStorage());
builder.Services.AddHangfireServer();

var app = builder.Build();
app.MapControllers();
app.Run();
