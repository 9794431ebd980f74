namespace GALREVAN.Framework.Common.Responses
{
    /// <summary>
    /// The ids of the updated items.
    /// </summary>
    public class ResponseUpdateMulti
    {
        public List<string> Ids { get; set; }
    }
}
