namespace Toolbox.General.Substance.QA
{
    /// <summary>
    /// GetSources returns this type, and GetSourceIds requires it as its source argument.
    /// </summary>
    public interface ISubstanceSourceExtended : ISubstanceSource
    {
        /// <summary>
        /// Extended information about specific source type
        /// </summary>
        SubstanceSourceType SourceType { get; }
    }
}
