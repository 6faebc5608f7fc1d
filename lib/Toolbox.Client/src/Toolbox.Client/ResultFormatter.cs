/*
 * Turns one cell's results into a single line of text: data points are rendered with the stored
 * culture, unit and conversion options, and text results follow unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.General;
using Toolbox.General.Data;

namespace Toolbox.Client
{
    /// <summary>
    /// Writes the data points (and identity texts) of a data matrix cell as text, in the format options' culture and units.
    /// </summary>
    public class ResultFormatter : IResultFormatter
    {
        private readonly IToolboxFormatOptions _formatOptions;
        private readonly bool _convert2Preferred;
        private readonly int _maxValues;
        private readonly bool _writeUnit;
        private readonly bool _addFamilyName;

        public ResultFormatter(IToolboxFormatOptions formatOptions, bool convert2Preferred, int maxValues, bool writeUnit, bool addFamilyName)
        {
            _formatOptions = formatOptions;
            _convert2Preferred = convert2Preferred;
            _maxValues = maxValues;
            _writeUnit = writeUnit;
            _addFamilyName = addFamilyName;
        }

        public string Format(IEnumerable<ToolboxResult> results, string smiles)
        {
            // Only the first _maxValues data points are written, and all text results are appended
            // after them. With separator ";", points "1 mg/L" and "2 mg/L" and text "n/a", the
            // result is "1 mg/L; 2 mg/L; n/a".
            var texts = results.OfType<ToolboxDataPointResult>().Take(_maxValues)
                .Select(r => r.Data.DataPointText(_formatOptions, smiles, out _, _convert2Preferred, _addFamilyName, _writeUnit))
                .Concat(results.OfType<ToolboxTextResult>().Select(r => r.Text));
            return string.Join(_formatOptions.ListSeparator + " ", texts);
        }
    }
}
