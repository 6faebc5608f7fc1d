using Toolbox.General.Substance.QA;
namespace Toolbox.General.Substance.QA
{
    /// <summary>
    /// Id is nullable, so a source may have no numeric identifier. Name is the selection key shown
    /// in the GetSources example; DisplayName is for the UI.
    /// </summary>
    public interface ISubstanceSource
    {
        /// <summary>
        /// Identifier for a Dababase
        /// </summary>
        int? Id { get; }

        /// <summary>
        /// Name for the Database.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Display Name for the Database (UI)
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Quality control flag
        /// </summary>
        SubstanceSourceQaFlag QAFlag { get; }
    }
}
