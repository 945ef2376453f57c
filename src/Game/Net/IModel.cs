namespace Game.Net
{
    /// <summary>
    /// Marks a class that goes over the wire as JSON: every request and reply.
    /// </summary>
    public interface IModel
    {
    }
}
