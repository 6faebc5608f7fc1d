/*
 * Lets wizards that implement IDynamicLayoutWizard rebuild this window's content when they raise
 * Reinitialized. The handler is attached after the base subscriptions, and it swaps in a new
 * wizard control on the application dispatcher.
 */
#nullable disable
using System;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard
{
  /// <summary>
  /// Report wizard window.
  /// </summary>
  public class ReportWizardWindow : RENDALOR.Toolbox.CS.Wizard.WizardWindow
  {
    protected override void SubscribeToWizardEvents()
    {
      base.SubscribeToWizardEvents();

#pragma warning disable CS0618 // Type or member is obsolete
      // Wizards that do not implement IDynamicLayoutWizard are not subscribed here, so their
      // content is not rebuilt through this handler.
      if (Wizard is IDynamicLayoutWizard)
        ((IDynamicLayoutWizard)Wizard).Reinitialized += OnWizardReinitialized;
#pragma warning restore CS0618 // Type or member is obsolete

    }

        public void OnWizardReinitialized(object sender, ReinitializeWizardEventArgs e)
        {
            // Invoke runs the rebuild on the UI thread and blocks the raising thread until it
            // finishes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The old content is cleared before AddWizardControl is given the item to select.
                this.Content = null;
                this.AddWizardControl(e.WizardItemToBeSelected);
            });
        }
    }
}
