using System;
using System.Collections.Generic;
using Toolbox.General.ExtraAction;
using Toolbox.General.Helper;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// A hint for the user about a list, with the actions it offers.
    /// </summary>
    public class ClientHelpBit
    {
        public string Message { get; set; }

        public HelpBitType Type { get; set; }

        /// <summary>Gets or sets the row the hint is about.</summary>
        public IResultProducer Producer { get; set; }

        /// <summary>Gets or sets the calculator whose data points the gap filling marks, empty for none.</summary>
        public Guid MarkByWsCalculatorGuid { get; set; }

        /// <summary>Gets or sets a value indicating whether to offer highlighting the chemicals with the target's SMILES.</summary>
        public bool HighlightSameSmilesAsTarget { get; set; }

        /// <summary>Gets or sets the data points to offer highlighting.</summary>
        public HashSet<int> HighlightDataIds { get; set; }

        public List<ExtraActionInfo> Actions { get; set; } = new List<ExtraActionInfo>();
    }
}
