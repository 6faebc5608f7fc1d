/*
 * A WPF user control that shows one profiler-relevancy section of a wizard and binds its custom
 * infos, when present, through a view model. For the structural and mechanistic similarity
 * consistency-check section types, it builds an async handler that brings the section's custom
 * info list into line with the selected profilers and metabolisms. The handler removes
 * chemical-profile and mechanistic-similarity entries that are no longer selected, then adds the
 * missing ones, registering each with the client for the chemical list. The handler is handed to
 * the control parameters, which are exposed alongside SectionItem and Title.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using CommonServiceLocator;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Helpers;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard.Controls.Elements;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.Modules.Report.Wizard.Controls.Elements;

namespace Toolbox.Modules.Report.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for ProfileRelevanciesCustomInfoWizardItemControl.xaml
    /// </summary>
    public partial class ProfileRelevanciesCustomInfoWizardItemControl : UserControl
    {
        #region Private fields

        private readonly ProfileRelevanciesControlParameters controlParameters;

        #endregion Private fields

        #region Constructors

        public ProfileRelevanciesCustomInfoWizardItemControl(WizardLayoutProfilersRelevancySectionItem sectionItem, IClientWizardServices wizardServices)
        {
            InitializeComponent();

            // The control is its own DataContext so bindings can reach Title, SectionItem and
            // ControlParameters, while CustomInfoContainer gets its own view model below.
            this.DataContext = this;

            // Stays null unless the section has custom infos and is one of the two similarity
            // check types, so other sections get no selection-change handler.
            EventHandler eventHandler = null;

            if (sectionItem.CustomInfo != null)
            {
                CustomInfoContainer.DataContext = new CustomInfosItemViewModel(sectionItem.CustomInfo, wizardServices);
                if (sectionItem.Type == RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_StructuralSimilarity_Profilers || sectionItem.Type == RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_MechanisticSimilarity_ProfilersAndSimulators)
                {
                    // An async lambda used as an EventHandler is not awaited by whoever raises it.
                    // The client and chemical list are fetched each time the handler runs, not
                    // once at construction.
                    eventHandler = async (s, e) =>
                {
                    await ProfilersCheckBoxSelectionChanged(sectionItem, sectionItem.CustomInfo,  wizardServices.GetClientMefImports().Client, wizardServices.GetChemicalList());
                }; 
                }
            }

            this.SectionItem = sectionItem;

            this.controlParameters = new ProfileRelevanciesControlParameters(wizardServices, sectionItem, eventHandler);
        }

        #endregion Constructors

        private static async Task ProfilersCheckBoxSelectionChanged(WizardLayoutProfilersRelevancySectionItem sectionItem, WizardLayoutCustomInfosSectionItem customInfosItem, IToolboxClient client, IChemicalList chemList)
        {
            var selectedProfilers = sectionItem.SelectedProfilers;
            var selectedMetabolisms = sectionItem.SelectedMetabolisms;

            // A snapshot copy, so removing from CustomInfos inside the loops below does not
            // disturb the enumeration; both filtered lists describe the state before this run.
            var customInfos = customInfosItem.CustomInfos.ToList();

            var chemProfilesInfos = customInfos.Where(x => x.InfoItem is ChemicalProfileInfoItem).ToList();

            // Deferred query over the snapshot, evaluated only when the loop enumerates it.
            var chemProfilesInfoRefsToBeRemoved = chemProfilesInfos.Where(x => !selectedProfilers.Contains(((ChemicalProfileInfoItem)x.InfoItem).ProfilerId.Caption));

            foreach (var chemProfileInfoRefToRemove in chemProfilesInfoRefsToBeRemoved)
            {
                customInfosItem.CustomInfos.Remove(chemProfileInfoRefToRemove);

                customInfosItem.RaiseItemRemoved(chemProfileInfoRefToRemove);
            }

            var executeOptionsService = ServiceLocator.Current.GetInstance<IExecuteOptionsService>();

            // Matching is by caption. For example, with A and B selected and existing profile
            // infos for A and C, C was removed above and only B is added here.
            var profilerIdsToBeAdded = selectedProfilers.Where(x => !chemProfilesInfos.Select(y => ((ChemicalProfileInfoItem)y.InfoItem).ProfilerId.Caption).Contains(x)); // new selected profiles in the check boxes

            foreach (var profilerCaption in profilerIdsToBeAdded)
            {
                // First throws if no client profiler has this caption.
                var profiler = client.Profilers.First(x => x.Caption == profilerCaption);

                var uiState = chemList.ToUiState();

                var options = await executeOptionsService.GetOptions(uiState, profiler);

                var profilerInfo = new ChemicalProfileInfoItem(profiler, options, false, true);

                var infoItemRef = new InfoItemRef(profilerInfo, chemList.Id);

                // The reference joins the collection before the async registration with the
                // client, and the added notification is raised only after that registration
                // completes.
                customInfosItem.CustomInfos.Add(infoItemRef);

                await client.AddInfoItemAsync(chemList, profilerInfo);
                
                customInfosItem.RaiseItemAdded(infoItemRef);
            }

            var profilerMechanismInfos = customInfos.Where(x => x.InfoItem is MechanisticSimilarityInfoItem).ToList();

            // An entry is dropped when either its profiler or its metabolism has been deselected.
            var profilerMechanismInfoRefsToBeRemoved = profilerMechanismInfos.Where(x => !selectedProfilers.Contains(((MechanisticSimilarityInfoItem)x.InfoItem).ProfilerId.Caption) || !selectedMetabolisms.Contains(((MechanisticSimilarityInfoItem)x.InfoItem).MetabolismId.Caption));

            foreach (var profilerMechanismInfoRefToRemove in profilerMechanismInfoRefsToBeRemoved)
            {
                customInfosItem.CustomInfos.Remove(profilerMechanismInfoRefToRemove);

                customInfosItem.RaiseItemRemoved(profilerMechanismInfoRefToRemove);
            }

            // Every selected profiler and metabolism pair needs one entry; for example, 2
            // profilers and 3 metabolisms give 6, minus pairs already in the snapshot.
            foreach (string profilerCaption in selectedProfilers)
            {
                foreach (string metaboismCaption in selectedMetabolisms)
                {
                    // Deselected pairs in the snapshot are never reached here, because only
                    // selected captions are iterated.
                    bool infoAlreadyProvided = profilerMechanismInfos.Any(x => ((MechanisticSimilarityInfoItem)x.InfoItem).ProfilerId.Caption == profilerCaption && ((MechanisticSimilarityInfoItem)x.InfoItem).MetabolismId.Caption == metaboismCaption);

                    if (infoAlreadyProvided)
                    {
                        continue;
                    }

                    var profilerInfo = new MechanisticSimilarityInfoItem(client.Profilers.First(x => x.Caption == profilerCaption), client.Metabolisms.First(x => x.Caption == metaboismCaption), true, true, true, true);

                    var infoRef = new InfoItemRef(profilerInfo, chemList.Id);

                    customInfosItem.CustomInfos.Add(infoRef);

                    await client.AddInfoItemAsync(chemList, profilerInfo);
                    
                    customInfosItem.RaiseItemAdded(infoRef);
                }
            }
        }

        /// <summary>
        /// Built once in the constructor, so the handler captured there is fixed for the control's
        /// lifetime.
        /// </summary>
        public ProfileRelevanciesControlParameters ControlParameters
        {
            get
            {
                return controlParameters;
            }
        }

        public WizardLayoutProfilersRelevancySectionItem SectionItem { get; }

        /// <summary>
        /// Forwards the section's caption for display.
        /// </summary>
        public string Title
        {
            get
            {
                return this.SectionItem.Caption;
            }
        }
    }
}
