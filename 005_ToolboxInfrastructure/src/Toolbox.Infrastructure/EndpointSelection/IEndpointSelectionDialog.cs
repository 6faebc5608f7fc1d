/*
 * Configures and reads an endpoint selection dialog: settable flags control undefining the target,
 * predefined endpoints, unit visibility, mixed endpoints, custom values, empty metadata and tree
 * hierarchy; read-only members report the selected unit, unit family and ordered metadata labels.
 */
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.EndpointTree;

namespace Toolbox.Infrastructure.EndpointSelection
{
    public interface IEndpointSelectionDialog
    {
        bool ImplementsUnitSelection { get; }

        bool CanUndefineTargetEndpoint { get; set; }

        bool CanUsePredefinedEndpoint { get; set; }

        bool IsUnitsVisible { get; set; }

        bool AllowMixedEndpoint { get; set; }

        bool AllowEnteringCustomValues { get; set; }

        bool LeaveMetadataFieldsEmpty { get; set; }

        IUnitInfo SelectedUnit { get; }

        IUnitFamily SelectedFamilyGroup { get; }

        DesignationOrdered SelectedEndpoint { get; set; }
        bool ApplyTreeHierarchyOnActiveList { get; set; }

        List<string> OrderedMetadataLabels { get; }

        List<DesignationOrdered> StronglyDefinedEndpoints { get; set; }
    }
}
