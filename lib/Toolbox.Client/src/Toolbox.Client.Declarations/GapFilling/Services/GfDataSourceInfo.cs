namespace Toolbox.Client.Declarations.GapFilling.Services
{
    /// <summary>
    /// A data source (or store of data sources) of a gap filling: its caption and the message shown about it.
    /// </summary>
    public class GfDataSourceInfo
    {
        public GfDataSourceInfo(string caption, string message)
        {
            Caption = caption;
            Message = message;
        }

        public string Caption { get; }

        public string Message { get; }

        public override string ToString() => Caption;
    }
}
