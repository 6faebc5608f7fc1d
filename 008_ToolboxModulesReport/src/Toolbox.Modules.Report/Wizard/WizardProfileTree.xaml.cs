/*
 * Code-behind for a user control whose layout is defined in XAML. InitializeComponent in the
 * constructor loads that layout and must run before any named elements are used.
 */
#nullable disable

using RENDALOR.UI.WPF.Wizard.Interfaces;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;

namespace Toolbox.Modules.Report.Wizard
{
  /// <summary>
  /// Wizard profile tree control
  /// </summary>
  public partial class WizardProfileTree : UserControl
  {
    #region Constructor

    public WizardProfileTree()
    {
      InitializeComponent();
    }
    #endregion

    #region events

    public void TreeView_SelectedItemChanged
    (
        object sender,
        RoutedPropertyChangedEventArgs<object> e
    )
    {
    }
    #endregion
  }
}
