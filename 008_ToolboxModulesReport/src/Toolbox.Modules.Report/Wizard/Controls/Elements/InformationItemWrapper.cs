/*
 * Presents one custom information item of a wizard report layout to the UI, with commands to edit,
 * preview and reorder it. The current item reference is held in InfoItemR. Each assignment
 * re-checks the edit command and puts the new reference into the owning section item's CustomInfos
 * list, in the old reference's slot, so edits reach the layout. Preview looks for the visible
 * single layout that holds the section item, reads its count limit, and then passes the item to
 * the report service. Moving the item up or down is handed to the section item. A flag set during
 * preview gates the preview and move commands.
 */
using RENDALOR.Toolbox.CS.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Modules.Report.Wizard.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UI.WPF.Tools.Practices;
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.UI.WPF.Controls.Wizard;

namespace Toolbox.Modules.Report.Wizard.Controls.Elements
{
    /// <summary>
    /// Wrapper
    /// </summary>
    public class InformationItemWrapper : ViewModelBase
    {
        private readonly WizardLayoutCustomInfosSectionItem wizardLayoutCustomInfosSectionItem;
        private readonly ClientWizardImports imports;
        private readonly ReportLayoutPredictionID predictionId;
        private readonly IChemicalList workList;
        private readonly WizardLayout layout;
        /// <summary>
        /// Set to true while a preview runs. While it is set, the preview, move up and move down
        /// commands all report that they cannot execute.
        /// </summary>
        private bool isPerforming = false;
        private ActionCommand editItem;
        private ActionCommand previewItem;
        private ActionCommand moveUp;
        private ActionCommand moveDown;

        private InfoItemRef informationItemRef;

        public InfoItemRef InfoItemR
        {
            get { return informationItemRef; }
            // The old value is captured first so ReplaceItemRef can find its slot in CustomInfos.
            // The field is written before the edit command is re-checked, so that check sees the
            // new item.
            private set
            {
                var oldValue = informationItemRef;

                informationItemRef = value;
                OnInformationItemRefChanged();
                ReplaceItemRef(oldValue, value);
            }
        }

        private string caption;

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return caption; }
            private set
            {
                caption = value;
                OnPropertyChanged(nameof(Caption));
            }
        }

        /// <summary>
        /// Gets the edit item.
        /// </summary>
        /// <value>The edit item.</value>
        public ActionCommand EditItem
        {
            get { return editItem ??= new ActionCommand(EditItemInformationItemAction, DoesEditItemInformationItemActionCanExecute); }
        }

        /// <summary>
        /// Returns the first single layout that has a visible section containing this wrapper's
        /// section item, matched by ObjectId. Sections missing from VisibleSections are skipped.
        /// Returns null when no layout matches.
        /// </summary>
        private SingleWizardLayout GetSingleWizardLayout()
        {
            foreach (SingleWizardLayout layout in this.layout.SingleLayouts)
            {
                foreach (var section in layout.Sections.Where(x => layout.VisibleSections.Contains(x.Guid)))
                {
                    if (section.GetSectionItem(wizardLayoutCustomInfosSectionItem.ObjectId) != null)
                        return layout;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the preview item.
        /// </summary>
        /// <value>The preview item.</value>
        public ActionCommand PreviewItem
        {
            get { return previewItem ??= new ActionCommand(PreviewItemInformationItemAction, DoesPreviewItemInformationItemActionCanExecute); }
        }

        /// <summary>
        /// Gets the move up.
        /// </summary>
        /// <value>The move up.</value>
        public ActionCommand MoveUp
        {
            get { return moveUp ??= new ActionCommand(MoveUpInformationItemAction, DoesMoveUpInformationItemActionCanExecute); }
        }

        /// <summary>
        /// Gets the move down.
        /// </summary>
        /// <value>The move down.</value>
        public ActionCommand MoveDown
        {
            get { return moveDown ??= new ActionCommand(MoveDownInformationItemAction, DoesMoveDownInformationItemActionCanExecute); }
        }

        private Uri iconUri;
        public Uri IconUri
        {
            get
            {
                // Resolved on first read from the icon type of the item current at that moment,
                // then cached for later reads.
                if (iconUri == null)
                    iconUri = imports.ContentService.GetInformationItemIconUri(InfoItemR.InfoItem.IconType);

                return iconUri;
            }
        }

        public bool IsEditable => DoesEditItemInformationItemActionCanExecute();

        /// <summary>
        /// Initializes a new instance of the <see cref="InformationItemWrapper" /> class.
        /// </summary>
        /// <param name="layout">The layout.</param>
        /// <param name="sectionItem">The section item.</param>
        /// <param name="infoItemR">The information item r.</param>
        /// <param name="imports">The imports.</param>
        /// <param name="predictionId">The prediction id.</param>
        /// <param name="workList">The work list.</param>
        public InformationItemWrapper(WizardLayout layout, WizardLayoutCustomInfosSectionItem sectionItem, InfoItemRef infoItemR, ClientWizardImports imports, ReportLayoutPredictionID predictionId, IChemicalList workList)
        {
            // This runs before the section item is assigned, so the first InfoItemR assignment
            // sees it as null and ReplaceItemRef leaves CustomInfos unchanged. Caption is taken
            // from the incoming item.
            InitializeInformationItem(infoItemR);
            this.wizardLayoutCustomInfosSectionItem = sectionItem;
            this.layout = layout;
            this.imports = imports;
            this.workList = workList;
            this.predictionId = predictionId;
        }

        private void InitializeInformationItem(InfoItemRef infoItemR)
        {
            InfoItemR = infoItemR;
            Caption = infoItemR.InfoItem.Caption;
        }

        private bool DoesEditItemInformationItemActionCanExecute()
        {
            // The item is editable only when an item is set and the edit service accepts it.
            return InfoItemR != null && imports.InformationItemEditService.CanEditInformationItem(InfoItemR.InfoItem);
        }

        private async void EditItemInformationItemAction()
        {
            // A null result leaves the current item in place. Otherwise the new item is localized
            // and installed through InfoItemR, which also swaps it into CustomInfos and refreshes
            // Caption.
            InfoItemRef newRef = await imports.InformationItemEditService.EditInformationItem(workList, InfoItemR);
            if (newRef != null)
            {
                InfoItemLocalization.LocalizeInfoItems(newRef);
                InitializeInformationItem(newRef);
            }
        }

        private void OnInformationItemRefChanged()
        {
            EditItem.CheckCanExecute();
        }

        private bool DoesPreviewItemInformationItemActionCanExecute()
        {
            return !isPerforming;
        }

        private async void PreviewItemInformationItemAction()
        {
            // Disabling preview before the await stops a second preview from starting while one is
            // running. The finally block clears the flag again even if the service call throws.
            isPerforming = true;
            previewItem.CheckCanExecute();

            try
            {
                // The count starts at the global chemicals count limit. If a visible layout holds
                // this section item and its layout section has a category-members-limit count
                // item, that item's OptionValue replaces it. With no matching layout, the default
                // is kept.
                var count = RENDALOR.Toolbox.CS.Declarations.Reporting.DefaultReportingOptions.ChemicalsCountLimit;

                var layout = GetSingleWizardLayout();
                if (layout != null)
                {
                    var section = layout.LayoutSection;
                    if (section.GetSectionItem(RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.ReportLayoutSectionItemType.Ccrf_Options_CategoryMembersLimit, "") is WizardLayoutCountSectionItem c)
                        count = c.OptionValue;
                }

                // The item is previewed alone, wrapped in a one-element list, with the count found
                // above.
                await imports.ReportService.PreviewInformationItemsInPdf(new List<InfoItemRef> { this.InfoItemR }, count, predictionId, this.workList);
            }
            finally
            {
                isPerforming = false;
                previewItem?.CheckCanExecute();
            }
        }

        private void MoveUpInformationItemAction()
        {
            // Reordering changes the section item's CustomInfos list, while this wrapper keeps the
            // same reference.
            wizardLayoutCustomInfosSectionItem.MoveItemUp(InfoItemR);
        }

        private bool DoesMoveUpInformationItemActionCanExecute()
        {
            return !isPerforming;
        }

        private void MoveDownInformationItemAction()
        {
            wizardLayoutCustomInfosSectionItem.MoveItemDown(InfoItemR);
        }

        private bool DoesMoveDownInformationItemActionCanExecute()
        {
            return !isPerforming;
        }

        private void ReplaceItemRef(InfoItemRef oldValue, InfoItemRef newRef)
        {
            // Does nothing during construction, because the section item is still null, or when
            // either reference is missing. Otherwise the new reference takes the old one's index,
            // so the item keeps its position in the list.
            if (wizardLayoutCustomInfosSectionItem == null || oldValue == null || newRef == null)
                return;

            var index = wizardLayoutCustomInfosSectionItem.CustomInfos.IndexOf(oldValue);

            wizardLayoutCustomInfosSectionItem.CustomInfos[index] = newRef;
        }
    }
}
