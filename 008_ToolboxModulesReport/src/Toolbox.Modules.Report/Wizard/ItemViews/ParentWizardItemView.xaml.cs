using System.Windows.Controls;
using Toolbox.Modules.Report.Properties;
using Toolbox.Modules.Report.Wizard.Items;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.UI.WPF.Wizard;
using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace Toolbox.Modules.Report.Wizard.ItemViews;

/// <summary>
///     Interaction logic for ParentWizardItemView.xaml
/// </summary>
public partial class ParentWizardItemView : UserControl, IWizardItemView
{
    private ParentWizardItem _item;

    private string _abbreviation;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ParentWizardItemView" />
    ///     class.
    ///     Creates new <see cref="ParentWizardItemView" /> object.
    /// </summary>
    public ParentWizardItemView(ParentWizardItem item)
    {
        _item = item;
        InitializeComponent();
        // Throws InvalidCastException unless the item's layout is a PredictionReportLayoutTB4;
        // this view supports only prediction layouts.
        var report = (PredictionReportLayoutTB4)item.SingleReportResult.ReportLayout;
        // The report details fill the placeholder of the localized contents text.
        textBlock.Text = Lang.ResourceManager.Format("Ribbon.Tab.Report.Wizard.ParentWizardItem.Contents", report.Details);
        Abbreviation = report.Caption;
    }

    #region IWizardItemView Members

    /// <summary>
    ///     Gets wizard item.
    /// </summary>
    public IWizardItem Item => _item;

    /// <summary>
    ///     Gets or sets state of the wizard item view.
    /// </summary>
    public WizardItemState State { get; set; }

    /// <summary>
    /// A parent item is never highlighted.
    /// </summary>
    public bool IsHighlighted => false;

    /// <summary>
    /// Translated on every read, so the hint uses the language current at that time.
    /// </summary>
    public string HintText => Lang.ResourceManager.Translate("Ribbon.Tab.Report.Wizard.ParentWizardItem.HintText");

    /// <summary>
    ///     Gets or sets wizard item abbreviation.
    /// </summary>
    public string Abbreviation
    {
        get => _abbreviation;
        // Set only in the constructor, from the report caption.
        private set => _abbreviation = value;
    }

    /// <summary>
    ///     Gets or sets index of the wizard item view in
    ///     <see cref="RENDALOR.UI.WPF.Wizard.Interfaces.IWizardItemView" /> list.
    /// </summary>
    public int Index { get; set; }

    #endregion IWizardItemView Members
}
