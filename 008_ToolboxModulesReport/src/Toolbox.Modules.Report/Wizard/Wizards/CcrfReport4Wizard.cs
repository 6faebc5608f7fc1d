/*
 * Sets up the single report wizard for CCRF reports. It passes the CCRF layout, category user
 * data, client imports and finish callback to the base class with batch mode turned on. It also
 * fixes the registry name to the CCRF entry and returns the chemical list it was given.
 * GetWizardLayout reads the layout from the base class's _result, not from the constructor
 * argument.
 */
#nullable disable
using System.Windows;
using RENDALOR.UI.WPF.Wizard.ListWizard;
using ListWizard = RENDALOR.UI.WPF.Wizard.ListWizard;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using Toolbox.Modules.Report.Wizard.Wizards.Abstraction;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Toolbox.Modules.Report.Wizard.Registry;
using Toolbox.Client.Declarations;
using Toolbox.General.UserData;

namespace Toolbox.Modules.Report.Wizard.Wizards
{
  /// <summary>
  /// CCRF report wizard.
  /// </summary>
  public class CcrfReport4Wizard : SingleMefReportWizard
  {
    private readonly string _registryName;
    private readonly IChemicalList _chemList;

    /// <summary>
    /// Only the chemical list and the registry name are kept in this class; everything else goes to
    /// the base constructor.
    /// </summary>
    public CcrfReport4Wizard
    (
      Window ownerWindow,
      CcrfReportLayoutTB4 reportLayout,
      IChemicalList chemList,
      CategoryUserDataTB4 userData,
      ClientWizardImports clientImports,
      ListWizard.Wizard<SingleReportWizardResult>.OnWizardFinishAction onFinishAction
    )
    : base(ownerWindow, reportLayout, userData, clientImports, supportsBatchMode: true, onFinishAction: onFinishAction)
    {
      // The name is read once here, so it stays fixed for the lifetime of this wizard.
      _registryName = Report4WizardRegistry.ReportCcrfName;
      _chemList = chemList;
    }

    public override string RegistryName => _registryName;

    public override IChemicalList GetChemicalList()
    {
      return _chemList;
    }

    public override WizardLayout GetWizardLayout()
    {
      return _result.ReportLayout;
    }
  }
}
