/*
 * Wraps a ReportLayoutWizardItem for binding. Three properties read and write the item's report
 * layout directly, and the constructor picks a translated hint from whether the layout is static
 * and has optional sections. The move-up and move-down commands wrap delegates supplied by the
 * caller. Assigning WizardItemViews marks each section view as visited or ignored from the item's
 * visibility map. Changing SelectedIndex raises PropertyChanged and asks both commands to recheck
 * whether they can run, so the buttons follow the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UI.WPF.Wizard;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.Modules.Report.Properties;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.ItemViewModels
{
    public class ReportLayoutWizardItemViewModel : INotifyPropertyChanged
    {
        public string PdfPasswordRemovedExplanation
        {
            get => WizardItem.ReportLayout.DocumentPasswordRemovedExplanation;
            set => WizardItem.ReportLayout.DocumentPasswordRemovedExplanation = value;
        }

        public bool IsPdfPasswordRemoved
        {
            get => WizardItem.ReportLayout.IsDocumentPasswordRemoved;
            set => WizardItem.ReportLayout.IsDocumentPasswordRemoved = value;
        }

        public bool AreEmptyFieldsRemoved
        {
            get => WizardItem.ReportLayout.AreEmptyFieldsRemoved;
            set => WizardItem.ReportLayout.AreEmptyFieldsRemoved = value;
        }

        #region Constructors

        public ReportLayoutWizardItemViewModel(ReportLayoutWizardItem reportLayoutWizardItem, Action moveItemUp, Func<bool> canMoveItemUp, Action moveItemDown, Func<bool> canMoveItemDown)
        {
            // Moving items, and deciding when a move is allowed, belong to the caller's delegates;
            // this class only triggers the recheck.
            this.moveItemUpCommand = new ActionCommand(moveItemUp, canMoveItemUp);
            this.moveItemDownCommand = new ActionCommand(moveItemDown, canMoveItemDown);
            WizardItem = reportLayoutWizardItem;
            // A static layout whose sections are all required offers nothing to customise, so its
            // hint is empty. A static layout with any optional section gets the static hint, and a
            // dynamic layout always gets the general one.
            if (reportLayoutWizardItem.StaticLayout)
            {
                if (reportLayoutWizardItem.SectionsOrdered.Any(s => !s.IsRequired))
                {
                    HintText = Lang.ResourceManager.Translate("ReportWizard.SectionHint.CustomizeStaticReport");
                }
                else
                {
                    HintText = "";
                }
            }
            else
            {
                HintText = Lang.ResourceManager.Translate("ReportWizard.SectionHint.CustomizeReport");
            }
        }
        #endregion

        #region Read-Write Properties

        public ReportLayoutWizardItem WizardItem
        {
            get => wizardItem;
            private set => wizardItem = value;
        }

        #endregion

        #region Read-Only Properties

        public string HintText
        {
            get => hintText;
            private set => hintText = value;
        }

        /// <summary>
        /// Each assignment reapplies section states to the new list, so the value must not be null
        /// or the loop in UpdateCheckStatusOfSections throws.
        /// </summary>
        public List<IWizardItemView> WizardItemViews
        {
            get => wizardItemViews;
            set
            {
                wizardItemViews = value;
                UpdateCheckStatusOfSections();
            }
        }

        void UpdateCheckStatusOfSections()
        {
            foreach (var wizardItemView in WizardItemViews)
            {
                // Every view's Item must be a ReportSectionWizardItem whose Section is a key in
                // SectionsVisibility; otherwise the cast or the dictionary lookup throws.
                var sectionWizardItem = (ReportSectionWizardItem)wizardItemView.Item;
                var isVisible = WizardItem.SectionsVisibility[sectionWizardItem.Section];
                // A section mapped to true shows as CompletedAndIsCurrentlyVisited, and one mapped
                // to false shows as Ignored.
                wizardItemView.State = (isVisible
                        ? WizardItemState.CompletedAndIsCurrentlyVisited
                        : WizardItemState.Ignored);
            }
        }
        public ICommand MoveItemUpCommand => moveItemUpCommand;

        public ICommand MoveItemDownCommand => moveItemDownCommand;

        #endregion

        #region Read-Write Properties

        public int SelectedIndex
        {
            get => selectedIndex;
            // The notification is raised even when the value is unchanged, and both commands are
            // rechecked afterwards.
            set { selectedIndex = value;
                OnPropertyChanged();
                CheckCanExecuteCommands();
            }
        }

        #endregion

        #region Non-Public Methods

        private void CheckCanExecuteCommands()
        {
            moveItemDownCommand.CheckCanExecute();
            moveItemUpCommand.CheckCanExecute();
        }
        #endregion
        #region Non-Public Fields

        private int selectedIndex;
        private List<IWizardItemView> wizardItemViews;

        private ActionCommand moveItemUpCommand;

        private ActionCommand moveItemDownCommand;
        private ReportLayoutWizardItem wizardItem;
        private string hintText;
        #endregion
        #region Events

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling member's name, so the SelectedIndex setter raises
        /// the event for "SelectedIndex".
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string property = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        #endregion
    }
}
