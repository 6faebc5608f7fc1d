/*
 * Runs the QMRF report wizard on the shared single-report base with batch mode turned on, naming
 * itself after the registry's QMRF entry and taking its layout straight from the result.
 */
using System.Windows;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using Toolbox.UI.WPF.Controls.Wizard;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using Toolbox.General.Objects.Qsars;
using Toolbox.Modules.Report.Wizard.Registry;
using Toolbox.Modules.Report.Wizard.Wizards.Abstraction;

namespace Toolbox.Modules.Report.Wizard.Wizards;

public class QmrfReport3Wizard : SingleMefReportWizard
{
    private readonly string _registryName;

    public QmrfReport3Wizard(Window ownerWindow, QmrfReportLayout reportLayout, ToolboxQmrfData qmrfData,
        ClientWizardImports clientImports, OnWizardFinishAction onFinishAction)
        : base(ownerWindow, reportLayout, qmrfData, clientImports, supportsBatchMode: true, onFinishAction: onFinishAction)
    {
        _registryName = Report4WizardRegistry.ReportQmrfName;
    }
    
    public override string RegistryName
    {
        get { return _registryName; }
    }

    public ToolboxQmrfData? EdittedQmrfDataResult
    {
        // The as cast yields null when the result's user data is not ToolboxQmrfData.
        get { return _result.UserData as ToolboxQmrfData; }
    }

    public override WizardLayout GetWizardLayout()
    {
        return _result.ReportLayout;
    }
}
