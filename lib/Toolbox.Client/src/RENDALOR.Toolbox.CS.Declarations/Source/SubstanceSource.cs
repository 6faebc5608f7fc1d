/*
 * Turns a database description from the server API into a substance source by copying its caption,
 * QA flag and source type once, in the constructor.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.CS.Declarations.Source
{
    /// <summary>
    /// A source of chemicals (a database or an inventory) as the server API gives it.
    /// </summary>
    public class SubstanceSource : ISubstanceSourceExtended
    {
        public SubstanceSource(DatabaseToolboxObjectInfo source)
        {
            Name = source.Caption;
            // The caption serves as both the name and the display name.
            DisplayName = source.Caption;
            QAFlag = source.QaFlag;
            SourceType = source.SourceType;
        }

        /// <summary>
        /// A source built this way has no numeric id.
        /// </summary>
        public int? Id => null;

        public string Name { get; }

        public string DisplayName { get; }

        public SubstanceSourceQaFlag QAFlag { get; }

        public SubstanceSourceType SourceType { get; }

        /// <summary>
        /// Equal sources share a name, so hashing the name alone keeps hashes consistent with this
        /// equality; a null name hashes to 0.
        /// </summary>
        public override bool Equals(object obj) => obj is SubstanceSource other && other.Name == Name && other.SourceType == SourceType;

        public override int GetHashCode() => Name?.GetHashCode() ?? 0;

        public override string ToString() => DisplayName;
    }
}
