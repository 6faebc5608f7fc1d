using System.Collections.Generic;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.IUCLID.Id;
namespace Toolbox.General.Substance.Id
{
    /// <summary>
    /// Cas and EC have different types: Cas is a CasNumber, while EC is a plain long. Both ToText
    /// forms take skipLabels as a params array, so calling them without labels passes an empty
    /// array and skips nothing. After Clear, IsEmpty is expected to report true.
    /// </summary>
    public interface IIdCollection : IIUCLIDIds
    {
        /// <summary>
        /// Clears all collections
        /// </summary>
        void Clear();

        /// <summary>
        /// True if collection is completely empty
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Get Cas
        /// </summary>
        CasNumber Cas { get; }

        /// <summary>
        /// Get EC
        /// </summary>
        long EC { get; }

        /// <summary>
        /// List of integer ids
        /// </summary>
        IEnumerable<IntegerId> IntegerIds { get; }

        /// <summary>
        /// List of string ids
        /// </summary>
        IEnumerable<StringId> StringIds { get; }

        /// <summary>
        /// Alternative ToText that allows to skip specified labels
        /// </summary>
        /// <param name="skipLabels"></param>
        /// <returns></returns>
        IEnumerable<string> ToTextList(params string[] skipLabels);

        /// <summary>
        /// Alternative ToText that allows to skip specified labels
        /// </summary>
        /// <param name="separator"></param>
        /// <param name="limit"></param>
        /// <param name="skipLabels"></param>
        /// <returns></returns>
        string ToText(string separator, int limit, params string[] skipLabels);
    }
}
