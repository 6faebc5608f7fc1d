using System;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;

namespace Toolbox.UI.WPF.Controls.Wizard.Controls.Elements
{
    /// <summary>
    /// An endpoint of a section item with a check box: checking it selects the endpoint's data for the report.
    /// </summary>
    public class WizardDesignationSelection
    {
        private readonly ExperDataDesignation _designation;

        public WizardDesignationSelection(ExperDataDesignation designation)
        {
            _designation = designation;
        }

        /// <summary>
        /// Gets the endpoint's path in the endpoint tree.
        /// </summary>
        public string Caption => string.Join(" / ", _designation.Designation.RigidPath);

        public bool IsSelected
        {
            get => _designation.IsSelected;
            set
            {
                if (_designation.IsSelected == value)
                {
                    return;
                }

                _designation.IsSelected = value;
                IsSelectedChanged?.Invoke();
            }
        }

        public event Action IsSelectedChanged;
    }
}
