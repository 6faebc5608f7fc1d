/*
 * Converts designations (a rigid path plus string and numeric metadata) to and from text in two
 * forms: a '#'-joined REF17 line, and a REF-21 line that holds one or more bracketed REF17
 * endpoints. Parsing tries TryParseREF21 first and falls back to FromREF17. FromREF17 splits on
 * '#', classifies each piece with DecodeToken and hands numeric values to ParseValue, which uses
 * ParseDouble and ParseUnit. Writing goes the other way: ToREF17 packs each metadata item with
 * PackMetadata, and CreateREF21 wraps and joins those lines. Multiply and ParseStringMetaData
 * handle "<OR>" alternatives, and ToMetadata flattens a description into TbMetadata.
 */
using RENDALOR.UoM.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;

namespace Toolbox.General.Helper
{
    public static class DesignationHelper
    {
        #region REF

        /// <summary>
        /// Only FromREF21 uses this, as a case-insensitive prefix check before handing the text to
        /// TryParseREF21.
        /// </summary>
        private const string SignatureREF = "REF";

        /// <summary>
        /// CreateREF21 writes this first, and TryParseREF21 requires it, case-sensitively and after
        /// trimming, at the start of its input.
        /// </summary>
        private const string SignatureREF21 = "REF-21";

        /// <summary>
        /// The parser splits on exactly this text, so the spaces around the tag are part of the
        /// separator.
        /// </summary>
        private const string EndpointSeparator = " <AND> ";

        /// <summary>
        /// Prefixes on '#'-separated tokens: "[s]" marks string metadata, "[v]" marks numeric
        /// metadata and "[c]" marks a control token that parsing drops; a token with none of them
        /// is a rigid path segment.
        /// </summary>
        private const string StringMetadataIdentifier = "[s]";

        private const string ValueMetadataIdentifier = "[v]";

        private const string ControlIdentifier = "[c]";

        /// <summary>
        /// Token kind returned by DecodeToken and switched on in FromREF17.
        /// </summary>
        private enum TokenType
        {
            Rigid,
            String,
            Numeric,
            Other,
        }

        #endregion

        #region Methods

        /// <summary>
        /// Multiply designation which contains a string metadata value as multi value.
        /// </summary>
        public static IEnumerable<IDesignation> Multiply(IDesignation designation)
        {
            // Only entries whose value holds several alternatives are expanded; if none do, the
            // input comes back alone in a list.
            var multivalueMetadata = designation.Description.StringDescription.Where(kvp => kvp.Value is IMultiValueStringMetaData).ToList();
            if (!multivalueMetadata.Any())
            {
                return new List<IDesignation>() {designation};
            }

            // Each alternative of each multi-value key yields one designation in which only that
            // key becomes a single MetaDText, while other multi-value keys stay as they are, so
            // keys with 2 and 3 values give 5 designations, not 6.
            return multivalueMetadata.SelectMany(pair => (pair.Value as IMultiValueStringMetaData)?.Values.Select(x =>
            {
                var rigidPath = designation.RigidPath;

                // The new string metadata is every other entry plus the chosen single value;
                // numeric metadata is carried over.
                var description = new Description(designation.Description.StringDescription.Where(strDesc => strDesc.Key != pair.Key).Select(kvp => kvp.Value).Union(new List<IStringMetaData>() {new MetaDText(pair.Key, x)}), designation.Description.ValueDescription.Select(kvp => kvp.Value));

                return new Designation(rigidPath, description);
            }));
        }

        public static DesignationOrdered FromREF(string data, out List<DesignationOrdered> supportingEndpoints)
        {
            if (TryParseREF21(data, out var targetEndpoint, out supportingEndpoints))
            {
                return targetEndpoint;
            }
            else
            {
                return FromREF17(data);
            }
        }

        /// <summary>
        /// Example: "Group#Sub#[s]Species:rat#[v]Dose:5 mg" gives rigid path Group, Sub, string
        /// metadata Species = rat, and Dose parsed by ParseValue from "5 mg".
        /// </summary>
        public static DesignationOrdered FromREF17(string data)
        {
            // Records metadata keys in the order they appear in the text, which the returned
            // DesignationOrdered keeps.
            var metaDataSequence = new List<string>();
            var rigidPath = new List<string>();
            var description = new Description();

            // RemoveEmptyEntries drops the empty pieces that a doubled or trailing '#' would
            // produce.
            var elements = data.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var element in elements)
            {
                // DecodeToken throws InvalidOperationException for a prefixed token without ':',
                // and that exception leaves this method and its callers.
                var type = DecodeToken(element, out var metaDataKey, out var metadataValue);
                switch (type)
                {
                    case TokenType.Other:
                        //skip
                        break;
                    case TokenType.Rigid:
                        rigidPath.Add(metaDataKey);
                        break;
                    case TokenType.String:
                        description.AddStringMetaData(metaDataKey, metadataValue);
                        metaDataSequence.Add(metaDataKey);
                        break;
                    case TokenType.Numeric:
                        var valueData = ParseValue(metadataValue);
                        // A numeric value that ParseValue rejects makes the whole result null
                        // rather than skipping that one entry.
                        if (valueData == null)
                        {
                            //Unsupported data
                            return null;
                        }

                        description.AddNumericalMetaData(metaDataKey, valueData);
                        metaDataSequence.Add(metaDataKey);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return new DesignationOrdered(rigidPath, description, metaDataSequence);
        }

        /// <summary>
        /// Returns null when the text does not start with "REF" in any case, and also when it is
        /// not an exact "REF-21" line, so "ref-21 ..." passes the first check but still yields
        /// null; there is no REF17 fallback here.
        /// </summary>
        public static DesignationOrdered FromREF21(string data)
        {
            if (!data.StartsWith(SignatureREF, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            //Try to parse multiple endpoints, but return only the first one. The others are not supported.
            if (TryParseREF21(data, out var targetEndpoint, out var supportingEndpoints))
            {
                return targetEndpoint;
            }

            return null;
        }

        /// <summary>
        /// Example: "rat &lt;OR&gt; mouse" becomes multi-value metadata with "rat" and "mouse",
        /// spaces trimmed and empty alternatives dropped, which Multiply can later expand; text
        /// without "&lt;OR&gt;" stays a single MetaDText.
        /// </summary>
        public static IStringMetaData ParseStringMetaData(string name, string value)
        {
            //Decode OR
            if (value.Contains("<OR>"))
            {
                var values = value.Split(new string[] { "<OR>" }, StringSplitOptions.RemoveEmptyEntries);
                return new MultiValueStringMetaData(name, values.Select(v => v.Trim(' ')));
            }

            return new MetaDText(name, value);
        }

        /// <summary>
        /// Output is the rigid path segments, then each metadata item as "[v]name:text" for
        /// IDataMetaData or "[s]name:text" otherwise, all joined with '#' so FromREF17 can read it
        /// back; a null designation or one without a rigid path yields "" even if it has metadata.
        /// </summary>
        public static string ToREF17(this IDesignation designation)
        {
            if (designation == null)
            {
                return string.Empty;
            }
            if (designation.RigidPath.Count == 0)
            {
                return string.Empty;
            }

            // The invariant culture keeps the number format fixed, matching ParseDouble, which
            // also reads with the invariant culture.
            var formatOptions = new ToolboxFormatOptions(CultureInfo.InvariantCulture);
            var fg = UnitOperations.FamilyGroup;

            var items = new List<string>(designation.RigidPath);
            foreach (var metaData in designation.Description.AllMetaData)
            {                
                //Print UOI with default unit.
                string value = metaData.GetMetaDataText(formatOptions, fg);
                items.Add(PackMetadata(metaData.Name, value, metaData is IDataMetaData));
            }

            return string.Join("#", items);
        }

        public static string ToREF21(this IDesignation designation)
        {
            return CreateREF21(designation, Enumerable.Empty<IDesignation>());
        }

        public static string ToREF21(this IDesignation designation, IEnumerable<IDesignation> supportingEndpoints)
        {
            return CreateREF21(designation, supportingEndpoints);
        }

        /// <summary>
        /// Example: a target with path A and one supporting endpoint B gives "REF-21 [A]
        /// &lt;AND&gt; [B]"; the target always comes first, which is how TryParseREF21 tells it
        /// apart, and a null target is written as "[]".
        /// </summary>
        public static string CreateREF21(IDesignation targetEndpoint, IEnumerable<IDesignation> supportingEndpoints)
        {
            var list = new List<IDesignation>() { targetEndpoint };
            if (supportingEndpoints != null)
            {
                list.AddRange(supportingEndpoints);
            }

            var endpoints = string.Join(EndpointSeparator, list.Select(x => "[" + ToREF17(x) + "]"));
            return SignatureREF21 + " " + endpoints;
        }

        public static bool TryParseREF21(string str, out DesignationOrdered targetEndpoint, out List<DesignationOrdered> supportingEndpoints)
        {
            //Workaround of `<OR>` : signature.
            string orPlain = "<OR>".Trim();
            string or = " " + orPlain + " ";
            // When no space-padded " <OR> " is present, every bare "<OR>" is padded, so
            // "rat<OR>mouse" becomes "rat <OR> mouse" before splitting.
            if (!string.IsNullOrEmpty(str) && str.Contains(orPlain) && !str.Contains(or))
            {
                str = str.Replace(orPlain, or);
            }

            targetEndpoint = null;
            supportingEndpoints = null;

            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            str = str.Trim();
            if (!str.StartsWith(SignatureREF21))
            {
                return false;
            }

            // Each "REF-21" is removed, the rest is split on the exact separator, and each piece
            // loses only its leading and trailing brackets, so an inner "[s]" survives, before
            // FromREF17 parses it.
            var endpoints = str.Replace(SignatureREF21, "").Trim().Split(EndpointSeparator, StringSplitOptions.None).Select(s => FromREF17(s.Trim(new char[] { '[', ']' }))).ToList();

            targetEndpoint = endpoints.FirstOrDefault();
            // Supporting entries can be null where FromREF17 returned null; only a null target
            // makes this return false.
            supportingEndpoints = endpoints.Skip(1).ToList();

            return targetEndpoint != null;
        }

        public static TbMetadata ToMetadata(this IDescription description)
        {
            if (description == null)
            {
                return null;
            }

            // String metadata is reduced to its Value text and numeric metadata is converted with
            // ToData, both keyed by name; a null dictionary on the description stays null.
            var summaryMetaData = description.StringDescription?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Value);
            var basicMetaData = description.ValueDescription?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.ToData());

            return new TbMetadata(summaryMetaData, basicMetaData);
        }

        public static IData ParseValue(string str)
        {
            //Workaround for special prefixes.
            foreach (var s in new string[] { "<", "=", ">", "<=", ">=" })
            {
                str = str.Replace(s, "");
            }

            var items = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length == 0)
            {
                return null;
            }

            if (ParseDouble(items[0], out double value))
            {
                // Only the first two space-separated items are read; a missing unit gives
                // NoUnit.UnknownDataType, and anything after the unit is ignored.
                var unit = ParseUnit(items.Length > 1 ? items[1] : null);

                if (unit != null)
                {
                    return new ToolboxData(value, DataQualifier.None, unit);
                }
            }
            else if (items[0].Contains('÷'))
            {
                //Range
                var elements = items[0].Split('÷');

                // Example: "1÷3 mg" gives a closed range from 1 to 3 with unit mg and no single
                // value; "1÷" fails because its upper part is empty.
                if (!ParseDouble(elements[0], out double min) || !ParseDouble(elements[1], out double max))
                {
                    return null;
                }

                var unit = ParseUnit(items.Length > 1 ? items[1] : null);

                if (unit != null)
                {
                    return new ToolboxData(null, DataQualifier.ClosedRange, unit, min, DataQualifier.None, max, DataQualifier.None);
                }
            }

            // Reached when the unit lookup gives null or the first item is neither a number nor a
            // range.
            return null;
        }

        private static TokenType DecodeToken(string token, out string key, out string value)
        {
            key = null;
            TokenType result;

            if (token.StartsWith(StringMetadataIdentifier))
            {
                token = token.Remove(0, StringMetadataIdentifier.Length);
                result = TokenType.String;
            }
            else if (token.StartsWith(ValueMetadataIdentifier))
            {
                token = token.Remove(0, ValueMetadataIdentifier.Length);
                result = TokenType.Numeric;
            }
            else if (token.StartsWith(ControlIdentifier))
            {
                token = token.Remove(0, ControlIdentifier.Length);
                result = TokenType.Other;
            }
            else
            {
                // A token with no known prefix is kept whole as a rigid segment, with no value.
                key = token;
                value = null;
                return TokenType.Rigid;
            }

            // Splitting into at most two parts keeps later colons in the value: "[s]Time:10:30"
            // gives key Time and value 10:30.
            var tokenElements = token.Split(new char[] { ':' }, 2);
            if (tokenElements.Length != 2)
            {
                throw new InvalidOperationException();
            }

            key = tokenElements[0];
            value = tokenElements[1];

            return result;
        }

        /// <summary>
        /// Reverses DecodeToken: key Dose, value "5 mg" and isValueData true give "[v]Dose:5 mg".
        /// </summary>
        private static string PackMetadata(string key, string value, bool isValueData)
        {
            return (isValueData ? ValueMetadataIdentifier : StringMetadataIdentifier) + key + ":" + value;
        }

        /// <summary>
        /// A null or empty unit string gives NoUnit.UnknownDataType rather than null, so a bare
        /// number still parses; otherwise the family group lookup decides the result.
        /// </summary>
        private static IUnitInfo ParseUnit(string unitStr)
        {
            IUnitInfo unit = NoUnit.UnknownDataType;

            if (!string.IsNullOrEmpty(unitStr))
            {
                unit = UnitOperations.FamilyGroup.Unit(unitStr);
            }

            return unit;
        }

        /// <summary>
        /// NumberStyles.Any with the invariant culture accepts thousands separators, exponents and
        /// signs, so "1,000.5" reads as 1000.5; "1÷3" fails here, which sends ParseValue to its
        /// range branch.
        /// </summary>
        private static bool ParseDouble(string str, out double value)
        {
            return double.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
        }

        #endregion
    }
}
