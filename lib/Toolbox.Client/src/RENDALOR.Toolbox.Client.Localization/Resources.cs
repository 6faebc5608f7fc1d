namespace RENDALOR.Toolbox.Client.Localization
{
    /// <summary>
    /// Texts of the Toolbox client.
    /// </summary>
    public static class Resources
    {
        public static string ToolboxMessage_InvalidResultProducerId => "Invalid result producer id.";
    }
}
