namespace RENDALOR.Toolbox.CS.Declarations.ListCreateOptions
{
    /// <summary>
    /// The options with which a category was subcategorized.
    /// </summary>
    public class SubcategorizationOptionsItem
    {
    }
}
