namespace RENDALOR.Toolbox.IUCLID.Models
{
    /// <summary>
    /// The tree of the IUCLID sections (endpoints).
    /// </summary>
    public class IuclidSectionTree
    {
    }
}
