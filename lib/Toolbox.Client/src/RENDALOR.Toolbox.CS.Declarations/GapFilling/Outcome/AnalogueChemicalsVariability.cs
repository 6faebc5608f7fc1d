using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome
{
    /// <summary>
    /// The ranges (lowest, highest) of the values of the analogues: for each descriptor, and of the endpoint.
    /// </summary>
    public class AnalogueChemicalsVariability
    {
        public Dictionary<string, Tuple<double?, double?>> RawXData { get; set; } = new Dictionary<string, Tuple<double?, double?>>();

        public Tuple<double?, double?> RawYData { get; set; }
    }
}
