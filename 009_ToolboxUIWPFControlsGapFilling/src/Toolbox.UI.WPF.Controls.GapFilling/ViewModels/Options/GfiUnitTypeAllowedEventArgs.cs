using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// Which kinds of units a gap filling descriptor may take; the handler may switch the list to the endpoint's units.
    /// </summary>
    public class GfiUnitTypeAllowedEventArgs : EventArgs
    {
        public GfiUnitTypeAllowedEventArgs(AllowedUnitTypes allowedUnitTypes)
        {
            AllowedUnitTypes = allowedUnitTypes;
        }

        public AllowedUnitTypes AllowedUnitTypes { get; }
    }

    /// <summary>
    /// The kinds of units allowed for a descriptor, either those of the descriptors or those of the endpoint.
    /// </summary>
    public class AllowedUnitTypes
    {
        /// <summary>
        /// Both sequences are copied into new lists, so later changes to the passed sequences do
        /// not show here; Allowed starts as the descriptor list.
        /// </summary>
        public AllowedUnitTypes(IEnumerable<DataValueType> descriptorTypes, IEnumerable<DataValueType> endpointTypes)
        {
            DescriptorTypes = new List<DataValueType>(descriptorTypes);
            EndpointTypes = new List<DataValueType>(endpointTypes);
            Allowed = DescriptorTypes;
        }

        public List<DataValueType> DescriptorTypes { get; }

        public List<DataValueType> EndpointTypes { get; }

        /// <summary>
        /// Gets the kinds of units allowed now.
        /// </summary>
        public List<DataValueType> Allowed { get; private set; }

        /// <summary>
        /// Allows the kinds of units of the endpoint instead of those of the descriptors.
        /// </summary>
        public void SwitchEndpointList()
        {
            // Allowed now refers to the same list object as EndpointTypes. Nothing switches it
            // back to the descriptor list.
            Allowed = EndpointTypes;
        }
    }
}
