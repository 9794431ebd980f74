using GALREVAN.ProjectManagement.DB;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddApiVersioning().AddMvc();
builder.Services.AddDbContext<ProjectMngDbContext>(o => o.UseSqlite(builder.Configuration.GetConnectionString("ProjectMng")));

var app = builder.Build();
using (var scope = app.Services.CreateScope())
{
    // Runs before app.Run, so the tables exist before any request; the scope is needed because the
    // DbContext is registered as scoped.
    scope.ServiceProvider.GetRequiredService<ProjectMngDbContext>().Database.Migrate();
}
app.MapControllers();
app.Run();
