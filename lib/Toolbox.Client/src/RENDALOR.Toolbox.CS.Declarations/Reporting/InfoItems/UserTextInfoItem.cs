using System;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems
{
    /// <summary>
    /// A text given by the user, shown in the report as it is.
    /// </summary>
    [Serializable]
    public class UserTextInfoItem : InformationItem
    {
        public UserTextInfoItem(string domain, string text)
            : base(domain, text, InformationIcon.Text, true)
        {
            Text = text;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text { get; }
    }
}
