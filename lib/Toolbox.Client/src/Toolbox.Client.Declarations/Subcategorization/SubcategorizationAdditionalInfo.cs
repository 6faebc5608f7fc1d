namespace Toolbox.Client.Declarations.Subcategorization
{
    /// <summary>
    /// A subcategorization item recommended in addition to the available ones.
    /// </summary>
    public class SubcategorizationAdditionalInfo : IQualifiable
    {
    }
}
