namespace Host
{
    /// <summary>
    /// Steers the in-process server stand-in from the prompt, e.g. `call ServerOptions.Set err_code 9005`
    /// or `call ServerOptions.Set asset_check U`.
    /// </summary>
    public static class ServerOptions
    {
        public static void Set(string key, string value)
        {
            Program.Server.options[key] = value;
        }
    }
}
