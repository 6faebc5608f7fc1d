/*
 * Provides the common base for report wizards built on the list wizard. It supplies the localized
 * text of the finish button and calls the report registry's initialization whenever a derived
 * wizard is constructed. It declares the two steps each concrete wizard must supply: its layout
 * and the items it adds to the list. The chemical list and import accessors return null by
 * default, so only wizards that override them expose that data.
 */
using System.Windows;
using Toolbox.General.Objects.Qsars;
using Toolbox.Modules.Report.Properties;
using Toolbox.Modules.Report.Wizard.Registry;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Wizard;
using RENDALOR.UI.WPF.Wizard;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using RENDALOR.UI.WPF.Wizard.ListWizard;
using ListWizard = RENDALOR.UI.WPF.Wizard.ListWizard;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.Wizards.Abstraction;

public abstract class ReportWizard<TResult> : ListWizard.Wizard<TResult>, IReportWizard
{
    public override string FinishWizardButtonText
    {
        get { return RENDALOR.Localization.ResourceManagerExtensions.Translate(Properties.Lang.ResourceManager, "Button.CreateReport"); }
    }

    protected ReportWizard(Window ownerWindow, OnWizardFinishAction onFinishAction, CancelFinishAction cancelFinishAction) :
        base(ownerWindow, onFinishAction, cancelFinishAction)
    {
        // Runs in the base constructor, so it happens before any derived constructor body sets its
        // fields.
        Report4WizardRegistry.InitializationHandle();
    }

    public virtual IChemicalList? GetChemicalList()
    {
        return null;
    }

    public virtual WizardImports? GetMefImports()
    {
        return null;
    }

    public virtual ClientWizardImports? GetClientMefImports()
    {
        return null;
    }

    public abstract WizardLayout GetWizardLayout();

    public abstract void AddReportItems();

        System.Windows.Window RENDALOR.Toolbox.CS.Wizard.IWizardServices.OwnerWindow
        {
            get {return OwnerWindow;}
        }
}
