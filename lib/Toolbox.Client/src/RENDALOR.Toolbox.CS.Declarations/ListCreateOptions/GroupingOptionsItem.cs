namespace RENDALOR.Toolbox.CS.Declarations.ListCreateOptions
{
    /// <summary>
    /// The options with which a category (group of chemicals) was defined.
    /// </summary>
    public class GroupingOptionsItem
    {
    }
}
