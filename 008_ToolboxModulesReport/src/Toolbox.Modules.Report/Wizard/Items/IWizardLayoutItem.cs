using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;
using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Items
{
    /// <summary>
    /// Wizard item which contains layout are in it.
    /// </summary>
    public interface IWizardLayoutItem : IWizardItem
    {
        bool CanConvertToJustificationLayout { get; }

        /// <summary>
        /// Converts this item's layout to the given justification document type.
        /// CanConvertToJustificationLayout tells whether this applies.
        /// </summary>
        Task ConvertToJustificationLayout(JustificationDocumentType justificationType);
    }
}
