using System.Collections.Generic;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    /// <summary>
    /// A name and its value (a cell of the statistics table).
    /// </summary>
    public class NameValuePair
    {
        /// <summary>
        /// Both values are fixed once made; a changed cell needs a new pair.
        /// </summary>
        public NameValuePair(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// A row of the statistics table.
    /// </summary>
    public class NameValuePairList
    {
        /// <summary>
        /// Get-only, so a row's pairs are added to this one list.
        /// </summary>
        public List<NameValuePair> NameValuePairs { get; } = new List<NameValuePair>();
    }
}
