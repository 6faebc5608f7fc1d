/*
 * Wraps a data matrix report layout in a single-report wizard with batch mode turned off, passing
 * the finish callback through to the base. It reports a fixed registry name and returns the layout
 * held in the base result as its wizard layout.
 */
#nullable disable
using System.Windows;
using RENDALOR.UI.WPF.Wizard.ListWizard;
using ListWizard = RENDALOR.UI.WPF.Wizard.ListWizard;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using Toolbox.Modules.Report.Wizard.Wizards.Abstraction;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard;
using Toolbox.Modules.Report.Wizard.Registry;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;

namespace Toolbox.Modules.Report.Wizard.Wizards
{
  /// <summary>
  /// Data matrix report wizard.
  /// </summary>
  public class DataMatrixReportWizard : SingleMefReportWizard
  {
    private readonly string _registryName;

    public DataMatrixReportWizard
    (
      Window ownerWindow,
      DataMatrixReportLayout reportLayout,
      ClientWizardImports clientImports,
      ListWizard.Wizard<SingleReportWizardResult>.OnWizardFinishAction onFinishAction
    )
    : base(ownerWindow, reportLayout, null, clientImports, supportsBatchMode: false, onFinishAction: onFinishAction)
    {
      // The name comes from a registry constant and is set once, so every instance reports the
      // same value.
      _registryName = Report4WizardRegistry.ReportDataMatrixName;
    }

    public override string RegistryName => _registryName;

    public override WizardLayout GetWizardLayout()
    {
      // This reads the layout from the base result rather than from the constructor argument.
      return _result.ReportLayout;
    }
  }
}
