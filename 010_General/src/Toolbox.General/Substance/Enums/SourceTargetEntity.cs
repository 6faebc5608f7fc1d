namespace Toolbox.General.Substance
{
    /// <summary>
    /// List of supported target entities for source <see cref="ISubstanceSourceEntity"/>
    /// </summary>
    public enum SourceTargetEntity
    {
        None,

        /// <summary>
        /// Combination of Substance and Dossier
        /// </summary>
        SubstanceAndDossiers,

        /// <summary>
        /// Test materials
        /// </summary>
        TestMaterials
    }
}
