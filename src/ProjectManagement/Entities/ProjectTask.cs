/*
 * Task item; all its data comes from EntityBase.
 */
namespace GALREVAN.ProjectManagement.Entities
{
    public class ProjectTask : EntityBase
    {
    }
}
