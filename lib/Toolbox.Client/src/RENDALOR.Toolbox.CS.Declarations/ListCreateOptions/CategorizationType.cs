namespace RENDALOR.Toolbox.CS.Declarations.ListCreateOptions
{
    /// <summary>
    /// The way a category or subcategory is defined.
    /// </summary>
    public enum CategorizationType
    {
    }
}
