namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// Which views of a gap filling state are made anew (null: all).
    /// </summary>
    public class GfViewsOptions
    {
    }
}
