using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements
{
    /// <summary>
    /// An endpoint whose experimental data the user may select for the report.
    /// </summary>
    public class ExperDataDesignation
    {
        public Designation Designation { get; set; }

        public bool IsSelected { get; set; }
    }
}
