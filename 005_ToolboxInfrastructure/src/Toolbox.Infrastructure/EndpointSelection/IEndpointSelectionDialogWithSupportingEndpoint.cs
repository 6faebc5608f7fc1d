/*
 * Declares a dialog contract that can show a supporting-endpoints option, report whether it is
 * enabled, and hold a settable list of supporting endpoints.
 */
using System.Collections.Generic;
using Toolbox.General.EndpointTree;

namespace Toolbox.Infrastructure.EndpointSelection
{
    public interface IEndpointSelectionDialogWithSupportingEndpoint
    {
        void ShowUseSupportingEndpointsUI();

        bool UseSupportingEndpoints { get; }

        public List<DesignationOrdered> SupportingEndpoints { get; set; }
    }
}
