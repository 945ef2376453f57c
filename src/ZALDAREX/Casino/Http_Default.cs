namespace ZALDAREX.Casino
{
    using Newtonsoft.Json;

    /// <summary>
    /// Base of the request groups: the settings every reply is read with.
    /// </summary>
    public class Http_Default
    {
        public static JsonSerializerSettings jsonSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
    }
}
