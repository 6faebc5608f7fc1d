/*
 * Describes each topological calculator with a CalculatorDef and serves those descriptions by
 * ToolboxTopologicalCalculatorEnum value through extension methods. The table is a static
 * dictionary built once. Every lookup indexes it directly, so an enum value without an entry
 * throws KeyNotFoundException. NumberCalculatorGuids gathers the GUIDs of all entries.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Toolbox.General
{
    public class CalculatorDef
    {
        /// <summary>
        /// Fills the shared defaults; the object initializers in the table run after this and
        /// override only the properties they set. Donator takes Author's value here, so setting
        /// Author later does not change Donator.
        /// </summary>
        public CalculatorDef()
        {
            Version = new Version(2, 0);
            Adopted = "Toolbox 1.0";
            WebSite = "http://calculators.example";
            Author = "Sample Research Group, Example City";
            Donator = Author;
            Disclaimer = "";
        }
        /// <summary>
        /// Set by the table initializers; it stays null when a definition does not set it.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Identifies the calculator; NumberCalculatorGuids collects these values.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Only the constructor sets it, so every definition reports version 2.0.
        /// </summary>
        public Version Version { get; private set; }

        public string Description { get; set; }
        public string Disclaimer { get; set; }
        public string Adopted { get; set; }
        public string WebSite { get ; set; }
        public string Author { get; set; }
        public string Donator { get; set; }
    }

    /// <summary>
    /// Topological calculators info
    /// </summary>
    public static class ToolboxTopologicalCalculatorConsts
    {
        /// <summary>
        /// Keyed by enum value. Each entry sets Name, Guid and Description and keeps the
        /// constructor's other defaults, except NumberOfNitroGroups, which also overrides Adopted.
        /// </summary>
        private static readonly Dictionary<ToolboxTopologicalCalculatorEnum, CalculatorDef> calculatorInfo = new()
        {
            {
            ToolboxTopologicalCalculatorEnum.NumberOfAromaticBonds, new CalculatorDef
                {
                    Name = "Number of aromatic bonds",
                    Guid = new Guid("2583B370-D47F-4A7C-9124-2A77E52025C6"),
                    Description = "Number of aromatic bonds, parameter, calculated in OASIS software."
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfCyclicBonds, new CalculatorDef
                {
                    Name = "Number of cyclic bonds",
                    Guid = new Guid("CF4C1868-7175-4FD5-AE35-98BED29E43F1"),
                    Description = "Number of cyclic bonds, parameter, calculated in OASIS software."
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfDoubleBonds, new CalculatorDef
                {
                    Name = "Number of double bonds",
                    Guid = new Guid("7CBEC8B9-F13B-431E-89EA-B427CBCCDF5A"),
                    Description = "Number of double bonds, parameter, calculated in OASIS software."
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfHeavyAtoms, new CalculatorDef
                {
                    Name = "Number of heavy atoms",
                    Guid = new Guid("4FC77382-852A-4267-812B-CC3ADDD2A871"),
                    Description = "Number of heavy (non hydrogen) atoms, parameter, calculated in OASIS software."
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfNitroGroups, new CalculatorDef
                {
                    Name = "Number of nitro groups",
                    Guid = new Guid("02C7DEB7-8B97-42B0-8F10-B514BFED41B6"),
                    Description = "Number of nitro groups is a measure of the total number of nitro groups within molecule",
                    Adopted = "Toolbox 3.3"
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfRings, new CalculatorDef
                {
                    Name = "Number of rings",
                    Guid = new Guid("22BD1F84-E7B6-47BD-B063-70D6E0AC3ED4"),
                    Description = "Number of rings, parameter, calculated in OASIS software."
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfSingleBondsAndH, new CalculatorDef
                {
                    Name = "Number of single bonds (with H)",
                    Guid = new Guid("0B4681D0-D53F-4FB8-BA7F-11CE430E706E"),
                    Description = "Number of single bonds (with H) is a measure of the total number of single bond including bonds with H atoms"
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfSingleBonds, new CalculatorDef
                {
                    Name = "Number of single bonds",
                    Guid = new Guid("2F548A7A-5E28-431A-AB26-7C43F6813348"),
                    Description = "Number of the single bonds in the specific structure, parameter, calculated in OASIS software."
                }
            },
            {
            ToolboxTopologicalCalculatorEnum.NumberOfRelativeNAtoms, new CalculatorDef
                {
                    Name = "Relative number of N atoms",
                    Guid = new Guid("26D2AECB-BC27-425C-BBDD-5A988BE02739"),
                    Description = "Number of the single bonds in the specific structure, parameter, calculated in OASIS software."
                }
            },
        };

        /// <summary>
        /// Returns the stored object itself, so changing its settable properties changes what later
        /// lookups return.
        /// </summary>
        public static CalculatorDef GetCalcInfo(this ToolboxTopologicalCalculatorEnum toolboxEnum) =>
            calculatorInfo[toolboxEnum];

        /// <summary>
        /// Same lookup as GetCalcInfo, returning only the name; an enum value missing from the
        /// table throws.
        /// </summary>
        public static string GetCalcName(this ToolboxTopologicalCalculatorEnum toolboxEnum) =>
            calculatorInfo[toolboxEnum].Name;

        public static Guid GetCalcGuid(this ToolboxTopologicalCalculatorEnum toolboxEnum) =>
            calculatorInfo[toolboxEnum].Guid;

        /// <summary>
        /// Version(2, 0).ToString() yields "2.0" for every entry.
        /// </summary>
        public static string GetCalcVersion(this ToolboxTopologicalCalculatorEnum toolboxEnum) =>
            calculatorInfo[toolboxEnum].Version.ToString();

        /// <summary>
        /// Builds a new set on each call, so callers may change it without affecting the table;
        /// duplicate GUIDs would collapse into one element.
        /// </summary>
        public static ICollection<Guid> NumberCalculatorGuids() =>
            new HashSet<Guid>(calculatorInfo.Values.Select(x => x.Guid));
    }
}
