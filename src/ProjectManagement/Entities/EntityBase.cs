namespace GALREVAN.ProjectManagement.Entities
{
    /// <summary>
    /// An item of an application that can have a folder in the file service.
    /// </summary>
    public abstract class EntityBase
    {
        public Guid Id { get; set; }
        public Guid ApplicationId { get; set; }
        public Guid? FolderId { get; set; }
    }
}
