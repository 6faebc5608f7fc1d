using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;
using RENDALOR.Toolbox.CS.Wizard.Items;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.ItemViews;

/// <summary>
///     Interaction logic for DataForAnaloguesWizardItemView.xaml
/// </summary>
public partial class DataForAnaloguesWizardItemView : UserControl, IWizardItemView
{
    private DataForAnaloguesWizardItem _sectionWizardItem;

    /// <summary>
    ///     Initializes a new instance of the
    ///     <see cref="DataForAnaloguesWizardItemView" /> class.
    ///     Creates new <see cref="DataForAnaloguesWizardItemView" /> object.
    /// </summary>
    /// <param name="sectionWizardItem">
    ///     Wizard item, that contains controls, that have to be added to this
    ///     object.
    /// </param>
    public DataForAnaloguesWizardItemView(DataForAnaloguesWizardItem sectionWizardItem)
    {
        _sectionWizardItem = sectionWizardItem;
        // InitializeComponent must run before AddControls, because it creates ControlHolder from
        // the XAML.
        InitializeComponent();
        // This Name hides FrameworkElement.Name, so it sets the get-only interface value, not the
        // WPF element name; the abbreviation reuses the same section name.
        Name = sectionWizardItem.Section.Name;
        Abbreviation = sectionWizardItem.Section.Name;
        // Only justification sections are highlighted; the value is fixed here and does not follow
        // later changes to the section type.
        IsHighlighted = ReportLayoutEnumerationsTools.IsJustificationSection(sectionWizardItem.Section.Type);
        AddControls();
    }

    #region IWizardItemView Members

    /// <summary>
    ///     Gets wizard item.
    /// </summary>
    public IWizardItem Item => _sectionWizardItem;

    /// <summary>
    ///     Gets or sets name of this wizard item view.
    /// </summary>
    public string Name { get; }

    /// <summary>
    ///     Gets or sets wizard item abbreviation.
    /// </summary>
    public string Abbreviation { get; }

    /// <summary>
    ///     Gets or sets index of the wizard item view in
    ///     <see cref="RENDALOR.UI.WPF.Wizard.Interfaces.IWizardItemView" />
    ///     list.
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    ///     Gets or sets state of the wizard item view.
    /// </summary>
    public RENDALOR.UI.WPF.Wizard.WizardItemState State { get; set; }

    /// <summary>
    ///     Gets hint text to show when wizard item is loaded.
    /// </summary>
    public string HintText => _sectionWizardItem.Section.HintText;

    public bool IsHighlighted { get; }

    #endregion IWizardItemView Members

    #region Private Methods

    private void AddControls()
    {
        // Controls are added in the order the wizard item holds them.
        foreach (Control control in _sectionWizardItem.Controls)
        {
            ControlHolder.Items.Add(control);
        }
    }

    #endregion Private Methods
}
