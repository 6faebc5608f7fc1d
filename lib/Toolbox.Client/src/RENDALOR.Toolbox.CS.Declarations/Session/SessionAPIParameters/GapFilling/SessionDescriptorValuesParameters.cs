using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// The values of a descriptor (or of an endpoint's data, its path joined by '#') for the chemicals of a list.
    /// </summary>
    public class SessionDescriptorValuesParameters : SessionListParameters
    {
        public SessionDescriptorValuesParameters(int documentId, int listId, string descriptor)
            : base(documentId, listId)
        {
            Descriptor = descriptor;
        }

        public string Descriptor { get; }

        /// <summary>
        /// Gets or sets the unit the values are given in (empty: the descriptor's own unit).
        /// </summary>
        public string Unit { get; set; } = string.Empty;
    }

    /// <summary>
    /// The value of the descriptor for each chemical of the list that has one.
    /// </summary>
    public class SessionDescriptorValuesResult : SessionBasicResult
    {
        public Dictionary<Guid, double> Values { get; set; } = new Dictionary<Guid, double>();
    }
}
