/*
 * Entity Framework context with one set for projects and one for tasks, stored in the Projects and
 * Tasks tables.
 */
using GALREVAN.ProjectManagement.Entities;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.ProjectManagement.DB
{
    public class ProjectMngDbContext : DbContext
    {
        public ProjectMngDbContext(DbContextOptions<ProjectMngDbContext> options) : base(options)
        {
        }

        public DbSet<Project> Projects { get; set; }
        public DbSet<ProjectTask> Tasks { get; set; }
    }
}
