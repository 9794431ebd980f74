/*
 * Project item; all its data comes from EntityBase.
 */
namespace GALREVAN.ProjectManagement.Entities
{
    public class Project : EntityBase
    {
    }
}
