/*
 * Builds the check boxes of a relevancy section item. There is one CheckString per profiler
 * caption of the client, and one per metabolism caption only for the mechanistic similarity type.
 * Each box starts checked when its caption is already in the item's selected list. Toggling a box
 * adds its caption to that list or removes it, then raises selectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.UI.WPF.Controls.Wizard.Controls.Elements
{
    /// <summary>
    /// The check boxes of the profilers (and, for mechanistic similarity, the metabolism simulators) of a relevancy
    /// section item: checking one selects it in the item and calls the handler of the selection.
    /// </summary>
    public class ProfileRelevanciesControlParameters
    {
        public ProfileRelevanciesControlParameters(IClientWizardServices wizardServices, WizardLayoutProfilersRelevancySectionItem sectionItem,
            EventHandler selectionChanged)
        {
            var client = wizardServices.GetClientMefImports().Client;
            Profilers = client.Profilers.Select(p => CheckBox(p.Caption, sectionItem.SelectedProfilers, selectionChanged)).ToList();
            // Other item types get an empty list rather than null, so consumers can bind to
            // Metabolisms without a check.
            Metabolisms = sectionItem.Type == ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_MechanisticSimilarity_ProfilersAndSimulators
                ? client.Metabolisms.Select(m => CheckBox(m.Caption, sectionItem.SelectedMetabolisms, selectionChanged)).ToList()
                : new List<CheckString>();
        }

        public List<CheckString> Profilers { get; }

        public List<CheckString> Metabolisms { get; }

        private CheckString CheckBox(string caption, List<string> selected, EventHandler selectionChanged)
        {
            // Matching is by caption text: a caption listed in selected starts checked.
            var check = new CheckString { Text = caption, IsChecked = selected.Contains(caption) };
            // The handler edits the list passed in, so the change lands in the section item's
            // selection before the handler is notified.
            check.IsCheckedChanged += () =>
            {
                if (check.IsChecked)
                {
                    selected.Add(caption);
                }
                else
                {
                    selected.Remove(caption);
                }

                // The sender is this parameters object, not the check box that changed.
                selectionChanged?.Invoke(this, EventArgs.Empty);
            };
            return check;
        }
    }
}
