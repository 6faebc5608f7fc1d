namespace Toolbox.UI.WP.GapFilling.Common
{
    /// <summary>
    /// Holds the option nodes of a gap filling session (the drawn views follow their states).
    /// </summary>
    public interface IOptionNodeContainer
    {
    }
}
