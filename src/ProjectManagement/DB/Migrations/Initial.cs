/*
 * Schema migration that creates the Projects and Tasks tables with the same three columns: Id as
 * the primary key, ApplicationId, and a nullable FolderId for items that have no folder yet.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GALREVAN.ProjectManagement.DB.Migrations
{
    [DbContext(typeof(ProjectMngDbContext))]
    [Migration("20260801000000_Initial")]
    public class Initial : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // One loop keeps both tables the same shape as the shared EntityBase.
            foreach (var name in new[] { "Projects", "Tasks" })
            {
                // The key name is built from the table name, for example PK_Projects.
                migrationBuilder.CreateTable(
                    name: name,
                    columns: table => new
                    {
                        Id = table.Column<Guid>(),
                        ApplicationId = table.Column<Guid>(),
                        FolderId = table.Column<Guid>(nullable: true)
                    },
                    constraints: t => t.PrimaryKey("PK_" + name, x => x.Id));
            }
        }
    }
}
