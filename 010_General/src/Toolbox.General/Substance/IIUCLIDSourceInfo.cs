using System;
using System.Xml.Serialization;
using Toolbox.General.Substance.QA;
namespace Toolbox.General.Substance
{
    /// <summary>
    /// Reaches ISubstanceSource directly and through both ISubstanceSourceEntity and
    /// ISubstanceSourceExtended; C# merges these into one set of members. HasIUCLIDInfo tells
    /// whether the IUCLID members can be retrieved.
    /// </summary>
    public interface IIUCLIDSourceInfo : ISubstanceSourceEntity, ISubstanceSource, ISubstanceSourceExtended
    {
        /// <summary>
        /// True if IUCLID details are present and can be retrieved
        /// </summary>
        bool HasIUCLIDInfo { get; }

        /// <summary>
        /// IUCLID connection string
        /// </summary>
        string IUCLIDLink { get; }        

        /// <summary>
        /// IUCLID data filter for queries
        /// </summary>
        string IUCLIDDataFilter { get; }

        /// <summary>
        /// IUCLID version info
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// IUCLID update date
        /// </summary>
        DateTime IUCLIDUpdateDate { get; }
    }
}
