/*
 * Shows a report layout's section controls next to a side list of group headers and section rows,
 * where checkboxes switch optional sections on or off and the selected row can be moved up or down
 * within its group. The constructor builds a view model and sets it as DataContext, and assigning
 * WizardItemViews builds the side list in checkBoxPanel. The view model receives this view's move
 * and can-move methods as delegates and holds SelectedIndex, a row index that counts group header
 * rows. The move methods convert it to a header-free section index before calling the wizard item,
 * and checkbox toggles raise WizardItemStateChanged before changing section visibility on the
 * wizard item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using RENDALOR.UI.WPF.Wizard;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.Modules.Report.Properties;
using Toolbox.Modules.Report.Wizard.ItemViewModels;
using Toolbox.Modules.Report.Wizard.ItemViewModels.Elements;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.ItemViews;

/// <summary>
///     Interaction logic for ReportLayoutWizardItemView.xaml
/// </summary>
public partial class ReportLayoutWizardItemView : UserControl, IWizardStateController, IWizardItemView
{
    /// <summary>
    /// Created once in the constructor; its SelectedIndex indexes checkBoxPanel rows, headers
    /// included.
    /// </summary>
    private ReportLayoutWizardItemViewModel _itemViewModel;

    /// <summary>
    ///     Initializes a new instance of the
    ///     <see cref="ReportLayoutWizardItemView" />
    ///     class.
    ///     Creates new <see cref="ReportLayoutWizardItemView" /> object.
    /// </summary>
    /// <param name="reportLayoutWizardItem">
    ///     Item, that contains <see cref="Control" />, that are
    ///     contained by this layout.
    /// </param>
    public ReportLayoutWizardItemView(ReportLayoutWizardItem reportLayoutWizardItem)
    {
        // Must run before InitializeItemViewModel, which sets justificationGrid.Visibility and
        // needs the named XAML elements to exist.
        InitializeComponent();

        InitializeItemViewModel(reportLayoutWizardItem);
        DataContext = _itemViewModel;

        // Static layouts get no buttons panel, so sections cannot be reordered from it.
        if (reportLayoutWizardItem.StaticLayout)
        {
            buttonsPanel.Visibility = Visibility.Collapsed;
        }

        // Hidden rather than Collapsed, so the checkbox keeps its space in the layout for non-QSAR
        // layouts.
        if (!(reportLayoutWizardItem.ReportLayout is QsarPredictionReportLayoutTB4))
        {
            EmptyFieldsCheckBox.Visibility = Visibility.Hidden;
        }

        foreach (var control in reportLayoutWizardItem.Controls)
        {
            SectionItems.Items.Add(control);
        }
    }

    private void InitializeItemViewModel(ReportLayoutWizardItem wizardItem)
    {
        // The justification-aware view model is chosen only for dynamic items that can convert to
        // a justification layout; the cast below throws InvalidCastException if such an item's
        // layout is not a PredictionReportLayoutTB4.
        if (wizardItem is ReportDynamicLayoutWizardItem reportDynamicLayoutWizardItem && reportDynamicLayoutWizardItem.CanConvertToJustificationLayout)
        {
            var layout = (PredictionReportLayoutTB4)reportDynamicLayoutWizardItem.ReportLayout;
            // The four delegates let the view model's commands call back into this view, which
            // owns the row list they act on.
            _itemViewModel = new ReportDynamicLayoutWizardItemViewModel(reportDynamicLayoutWizardItem, layout.CanAppendRaafJustification, layout.JustificationType, MoveSectionUp, CanSectionMoveUp, MoveSectionDown, CanMoveSectionDown);
            justificationGrid.Visibility = Visibility.Visible;
        }
        else
        {
            _itemViewModel = new(wizardItem, MoveSectionUp, CanSectionMoveUp, MoveSectionDown, CanMoveSectionDown);
            justificationGrid.Visibility = Visibility.Collapsed;
        }
    }

    #region IWizardItemView Members

    /// <summary>
    ///     Gets wizard item, on which this view is based.
    /// </summary>
    public IWizardItem Item => _itemViewModel.WizardItem;

    /// <summary>
    ///     Gets or sets wizard item view abbreviation.
    /// </summary>
    public string Abbreviation => Lang.ResourceManager.Translate("ReportWizard.SectionTitle.CustomizeReport");

    public string HintText =>  _itemViewModel.HintText;

    /// <summary>
    ///     Gets or sets index of the wizard item view in wizard list.
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    ///     Gets or sets state of this wizard item.
    /// </summary>
    public WizardItemState State { get; set; }

    /// <summary>
    ///     Gets or sets <see cref="IWizardItem" />s that are shown within one
    ///     wizard window.
    /// </summary>
    public List<IWizardItemView> WizardItemViews
    {
        get => _itemViewModel.WizardItemViews;

        set
        {
            _itemViewModel.WizardItemViews = value;
            // Rebuilds the side list from the new views right after storing them.
            OnWizardItemViewsChanged();
        }
    }

    public bool IsHighlighted => false;

    #endregion IWizardItemView Members

    #region Private Methods

    /// <summary>
    /// Uid carries the section view's Index as text, set in OnWizardItemViewsChanged; First throws
    /// if no view has that Index.
    /// </summary>
    private void OnCheckBoxChecked(object sender, RoutedEventArgs e)
    {
        var checkedSectionViewIndex = int.Parse(((CheckBox)sender).Uid);
        // Checking resets the view state to Undefined; unchecking marks it Ignored.
        WizardItemStateChanged(this, new WizardItemStateChangedEventArgs(checkedSectionViewIndex, WizardItemState.Undefined));
        var section = ((ReportSectionWizardItem)WizardItemViews.First(v => v.Index.Equals(checkedSectionViewIndex)).Item).Section;
        _itemViewModel.WizardItem.ChangeSectionVisibility(section, true);
    }

    private void OnCheckBoxUnchecked(object sender, RoutedEventArgs e)
    {
        var uncheckedSectionViewIndex = int.Parse(((CheckBox)sender).Uid);
        WizardItemStateChanged(this, new WizardItemStateChangedEventArgs(uncheckedSectionViewIndex, WizardItemState.Ignored));
        var section = ((ReportSectionWizardItem)WizardItemViews.First(v => v.Index.Equals(uncheckedSectionViewIndex)).Item).Section;
        _itemViewModel.WizardItem.ChangeSectionVisibility(section, false);
    }

    /// <summary>
    /// A header row is added whenever a view's GroupName differs from the previous view's, so one
    /// group split across non-adjacent views gets two headers; for groups A, A, B the rows are
    /// header A, A1, A2, header B, B1. Every view's Item is cast to ReportSectionWizardItem.
    /// </summary>
    private void OnWizardItemViewsChanged()
    {
        LayoutGroupLabelTag lastGroup = null;

        foreach (var wizardItemView in WizardItemViews)
        {
            if (lastGroup == null || ((ReportSectionWizardItem)wizardItemView.Item).GroupName != lastGroup.Name)
            {
                lastGroup = new(((ReportSectionWizardItem)wizardItemView.Item).GroupName);

                // The Prediction group's header starts checked and is disabled, so it cannot be
                // unchecked.
                var groupCheckBox = new CheckBox
                {
                    Margin = new(4, 3, 2, 1),
                    FontSize = SystemFonts.MessageFontSize + 2,
                    FontWeight = FontWeights.Bold,
                    Content = lastGroup.Name,
                    Tag = lastGroup,
                    IsChecked = true,
                    IsEnabled = lastGroup.Name != Lang.ResourceManager.Translate("SectionGroupTitle.Prediction")
                };
                // The header's tag receives both check events; its DependentCheckBoxes gets only
                // the checkboxes of optional sections in that group.
                groupCheckBox.Checked += lastGroup.OnCheckedChanged;
                groupCheckBox.Unchecked += lastGroup.OnCheckedChanged;
                checkBoxPanel.Items.Add(groupCheckBox);
            }

            DockPanel dockPanel = new DockPanel();
            TextBlock label = new TextBlock();

            // Required sections get a label only and cannot be switched off here.
            if (!((ReportSectionWizardItem)wizardItemView.Item).Section.IsRequired)
            {
                var checkBox = new CheckBox
                {
                    Margin = new(10, 2, 2, 2),
                    Uid = wizardItemView.Index.ToString(),
                    IsChecked = wizardItemView.State != WizardItemState.Ignored
                };
                checkBox.Checked += OnCheckBoxChecked;
                checkBox.Unchecked += OnCheckBoxUnchecked;
                dockPanel.Children.Add(checkBox);
                lastGroup.DependentCheckBoxes.Add(checkBox);
            }

            label.Text = wizardItemView.Name;
            dockPanel.Children.Add(label);
            checkBoxPanel.Items.Add(dockPanel);
        }
    }

    private void MoveSectionUp()
    {
        if (!CanSectionMoveUp())
        {
            return;
        }

        // Example with rows header A, s0, s1, header B, s2 and SelectedIndex 2 (s1): one header
        // precedes it, so the wizard item moves section 1 up, the row is reinserted at 1 and
        // SelectedIndex becomes 1.
        var indexWithGroupHeaders = _itemViewModel.SelectedIndex;
        var sectionCheckBox = checkBoxPanel.Items[indexWithGroupHeaders];
        int groupCollapsedCount = checkBoxPanel
            .Items
            .Cast<FrameworkElement>()
            .Take(_itemViewModel.SelectedIndex)
            .Count(d => d.Tag is LayoutGroupLabelTag);
        int indexWithoutGroupHeaders = indexWithGroupHeaders - groupCollapsedCount;
        _itemViewModel.WizardItem.MoveSectionUp(indexWithoutGroupHeaders);
        // The row is taken out and reinserted rather than rebuilt, so its checkbox and event
        // handlers stay the same.
        checkBoxPanel.Items.RemoveAt(indexWithGroupHeaders);
        checkBoxPanel.Items.Insert(indexWithGroupHeaders - 1, sectionCheckBox);
        _itemViewModel.SelectedIndex = indexWithGroupHeaders - 1;
    }

    private void MoveSectionDown()
    {
        if (!CanMoveSectionDown())
        {
            return;
        }

        // Mirrors MoveSectionUp: with SelectedIndex 1 (s0) in the rows above, one header precedes
        // it, section 0 moves down and the row goes to index 2.
        var indexWithGroupHeaders = _itemViewModel.SelectedIndex;
        var sectionCheckBox = checkBoxPanel.Items[indexWithGroupHeaders];
        int groupCollapsedCount = checkBoxPanel
            .Items
            .Cast<FrameworkElement>()
            .Take(_itemViewModel.SelectedIndex)
            .Count(d => d.Tag is LayoutGroupLabelTag);
        int indexWithoutGroupHeaders = indexWithGroupHeaders - groupCollapsedCount;
        _itemViewModel.WizardItem.MoveSectionDown(indexWithoutGroupHeaders);
        checkBoxPanel.Items.RemoveAt(indexWithGroupHeaders);
        checkBoxPanel.Items.Insert(indexWithGroupHeaders + 1, sectionCheckBox);
        _itemViewModel.SelectedIndex = indexWithGroupHeaders + 1;
    }

    /// <summary>
    /// Refuses when nothing or the first row is selected, when the row above is a header, or when
    /// the selected row is itself a header, so a section never crosses into another group.
    /// </summary>
    private bool CanSectionMoveUp()
    {
        if (_itemViewModel.SelectedIndex <= 0)
        {
            return false;
        }

        if (IsLabel(checkBoxPanel.Items[_itemViewModel.SelectedIndex - 1]))
        {
            return false;
        }

        var currentSectionCheckbox = checkBoxPanel.Items[_itemViewModel.SelectedIndex];

        if (IsLabel(currentSectionCheckbox))
        {
            return false;
        }

        return true;
    }

    private bool CanMoveSectionDown()
    {
        // SelectedIndex -1 means no selection; the last row has nothing below it.
        if (_itemViewModel.SelectedIndex == -1 || _itemViewModel.SelectedIndex == checkBoxPanel.Items.Count - 1)
        {
            return false;
        }

        if (IsLabel(checkBoxPanel.Items[_itemViewModel.SelectedIndex + 1]))
        {
            return false;
        }

        var currentSectionCheckbox = checkBoxPanel.Items[_itemViewModel.SelectedIndex];

        if (IsLabel(currentSectionCheckbox))
        {
            return false;
        }

        return true;
    }

    private bool IsLabel(object element)
    {
        // Header rows are recognised by their LayoutGroupLabelTag tag; section rows are DockPanels
        // without one.
        return element is FrameworkElement frameworkElement && frameworkElement.Tag is LayoutGroupLabelTag;
    }

    /// <summary>
    /// Starts with an empty handler so the checkbox handlers can raise it with no subscribers
    /// attached.
    /// </summary>
    public event EventHandler<WizardItemStateChangedEventArgs> WizardItemStateChanged = delegate { };
    #endregion Private Methods
}
