/*
 * Loads the unit families from the embedded JSON resource when an instance is built and answers
 * lookups by unit text, family name, guid or inventory code. The constructor reads the families in
 * file order. A family with the "ratio" scale gets its units and factors, and becomes a molar
 * family when it names a gram scale; every other scale becomes a qualitative family of labels. A
 * second pass links each molar family to its gram-scale family. All lookups scan the list linearly
 * and return the first match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.Operations;

namespace RENDALOR.UoM
{
    /// <summary>
    /// The unit families defined in the embedded Units.json. Each family has a "scale" ("ratio",
    /// "nominal" or "ordinal"), a name, a guid and an inventory code; a ratio family lists its units
    /// with their factors to its base unit (and an operation for log units), and may name its gram
    /// scale ("gramScale": values convert to it with a molecular weight); a qualitative family lists its labels.
    /// </summary>
    public class FamilyGroup : IFamilyGroup
    {
        private const string ResourceName = "RENDALOR.UoM.Units.json";
        private const string TimeFamily = "Time";

        private readonly List<UnitFamily> _families = new List<UnitFamily>();

        /// <summary>Gets the one family group of the program.</summary>
        public static FamilyGroup Default { get; } = new FamilyGroup();

        public FamilyGroup()
        {
            JObject data;
            // When the resource is missing, GetManifestResourceStream returns null and the
            // StreamReader constructor throws, so no group can be built without it.
            using (Stream stream = typeof(FamilyGroup).Assembly.GetManifestResourceStream(ResourceName))
            using (var reader = new StreamReader(stream))
            {
                data = JObject.Parse(reader.ReadToEnd());
            }
            string groupName = (string)data["name"];
            foreach (JObject f in data["families"].Cast<JObject>())
            {
                string name = (string)f["name"];
                Guid guid = Guid.Parse((string)f["guid"]);
                string invCode = (string)f["invCode"];
                string scale = (string)f["scale"];
                // Only the exact text "ratio" builds a family with factors; any other scale is
                // qualitative, and only "ordinal" marks its labels as ordered.
                if (scale == "ratio")
                {
                    RatioFamily family = f["gramScale"] != null
                        ? new MolarFamily(name, guid, invCode, groupName, (string)f["baseUnit"])
                        : new RatioFamily(name, guid, invCode, groupName, (string)f["baseUnit"]);
                    foreach (JToken u in f["units"])
                    {
                        // A unit without an operation gets None; an operation name that is not a
                        // MathOperation member makes Enum.Parse throw.
                        MathOperation operation = u["operation"] != null ? Enum.Parse<MathOperation>((string)u["operation"]) : MathOperation.None;
                        family.AddUnit((string)u["unit"], (string)u["name"], (double)u["factor"], operation);
                    }
                    _families.Add(family);
                }
                else
                {
                    _families.Add(new QualitativeFamily(name, guid, invCode, groupName, scale == "ordinal", f["labels"].Select(l => (string)l)));
                }
            }
            // This runs after every family has been added, so a gram scale that appears later in
            // the file can still be found by name.
            foreach (JObject f in data["families"].Cast<JObject>().Where(f => f["gramScale"] != null))
            {
                ((MolarFamily)FamilyByName((string)f["name"])).GramScale = (RatioFamily)FamilyByName((string)f["gramScale"]);
            }
        }

        /// <summary>
        /// Looked up by name on every access rather than cached.
        /// </summary>
        public IUnitFamily Time => FamilyByName(TimeFamily);

        public IUnitInfo Unit(string unit)
        {
            if (string.IsNullOrEmpty(unit))
            {
                return NoUnit.UnknownDataType;
            }
            // FullString: "unit (family)"
            int open = unit.LastIndexOf(" (", StringComparison.Ordinal);
            // Example: for "mg/L (Mass concentration)", open is the index of " (", the family name
            // is the text between "(" and the final ")" (length - open - 3 drops the " (" and the
            // ")"), and the unit is "mg/L". If that family or unit is unknown, the lookup falls
            // through to the plain search.
            if (open >= 0 && unit.EndsWith(")", StringComparison.Ordinal)
                && FamilyByName(unit.Substring(open + 2, unit.Length - open - 3)) is IUnitFamily family
                && family.Unit(unit.Substring(0, open), out IUnitInfo info))
            {
                return info;
            }
            // Plain unit text is tried against the families in file order, so a text that two
            // families share resolves to the family loaded first.
            foreach (UnitFamily f in _families)
            {
                if (f.Unit(unit, out IUnitInfo found))
                {
                    return found;
                }
            }
            return NoUnit.UnknownDataType;
        }

        public IUnitInfo Unit(string family, string unit)
        {
            IUnitInfo info = null;
            // When the family is not found, the null-conditional skips the call and info stays
            // null, so an unknown family and an unknown unit both end in UnknownDataType.
            FamilyByName(family)?.Unit(unit, out info);
            return info ?? NoUnit.UnknownDataType;
        }

        /// <summary>
        /// == compares names ordinally and case-sensitively; if two families share a name, the one
        /// loaded first wins.
        /// </summary>
        public IUnitFamily FamilyByName(string name) => _families.FirstOrDefault(f => f.Name == name);

        public IUnitFamily FamilyByGuid(Guid identity) => _families.FirstOrDefault(f => f.Identity == identity);

        public IUnitFamily FamilyByInvCode(string invCode) => _families.FirstOrDefault(f => f.InvCode == invCode);
    }
}
