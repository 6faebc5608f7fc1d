/*
 * Tests the parts that the report wizards depend on, each one through the objects it creates. A
 * category report must reflect section items edited by hand. The custom infos item must move
 * entries and raise its events. WizardNavigator must track item states and navigation.
 * ReportLayoutCache must look layouts up by key, and endpoint paths must match correctly. The
 * category and cache tests start the program through TheProgram.Start and build their lists by
 * name search. Event handlers add what they receive to lists, so the asserts can check the order
 * of notifications as well as their content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree.Helpers;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.SectionItem;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using RENDALOR.UI.WPF.Wizard;
using Toolbox.Client;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General;
using Toolbox.General.EndpointTree;
using Toolbox.General.Server;
using Toolbox.General.UserData;
using Toolbox.App.Services;
using Toolbox.Modules.Report;
using Toolbox.Modules.Report.Cache;
using Xunit;

namespace Toolbox.Tests.Report
{
    /// <summary>
    /// What the report wizards rest on: the values of the layout's section items reaching the report, the custom infos
    /// item's moves, the states of the wizard's items, the cache of edited layouts and the QSARs matched to an endpoint.
    /// </summary>
    public class ReportLayoutTests
    {
        [Fact]
        public async Task CategoryReport_ShowsWhatTheUserSetInTheSectionItems()
        {
            var client = TheProgram.Start();
            var document = await client.CreateNewDocumentAsync("Category", StereoMode.IgnoreStereo);
            var list = await client.SearchByNameAsync(document, "alcohol", SearchNameOptions.Contains);
            client.GetDefaultCcrfReportLayout(document.Id, list.Id, out var layout, out var userData);
            var items = layout.Sections.SelectMany(s => s.SectionItems).ToList();

            ((WizardLayoutCountSectionItem)layout.LayoutSection.SectionItems[0]).OptionValue = 2;
            // Unticking Molecular weight leaves log Kow and Water solubility as the only
            // parameters, as the later assert expects.
            items.OfType<WizardLayoutCheckListSectionItem>().Single().CheckList.Single(c => c.Text == "Molecular weight").IsChecked = false;
            var summary = items.OfType<ReportLayoutCategorySummaryTextSectionItem>().Single();
            // Picking the first choice of the first text pair gives the mode-of-action sentence,
            // and the second pair's free text fills in "narcosis". The choice pairs that are not
            // picked print both options in brackets, as the consistency sentence shows.
            summary.TextParagraphs[0].TextPairs[0].ChoiceString.FirstChoicePicked = true;
            summary.TextParagraphs[0].TextPairs[1].FreeText.FreeText = "narcosis";
            var hypothesis = items.OfType<WizardLayoutUserTextSectionItem>().Single(i => i.Caption == "Category hypothesis");
            hypothesis.Text = "Short chain alcohols act by narcosis";
            // The hypothesis text appears in the report only after WriteTo has copied it into
            // userData.
            hypothesis.WriteTo(userData);
            var mechanistic = layout.Sections.Single(s => s.Name == "Mechanistic similarity");
            // Taking the section's Guid out of VisibleSections drops it from the report, while the
            // section stays in Sections.
            layout.VisibleSections.Remove(mechanistic.Guid);

            // what the wizard's Finish sends through the report service
            var files = await new ReportService { ClientService = new ToolboxClientService() }.ReportAsync<CreateChemicalCategoryReportAPIParameters,
                CreateChemicalCategoryReportAPIResult>(new CreateChemicalCategoryReportAPIParameters(list, layout, userData), list);
            var text = Encoding.UTF8.GetString(files.Single().Content.ToArray());

            Assert.Contains("Category members to report: 2", text);
            // Takes the text between the members heading and the next "==" and splits it by line.
            // With the count set to 2, this gives exactly two member lines.
            Assert.Equal(2, text.Split("== Category members ==")[1].Split("==")[0].Trim().Split(Environment.NewLine).Length);
            Assert.Contains("Parameters: log Kow, Water solubility" + Environment.NewLine, text);
            Assert.Contains("The category members share a common mode of action, namely narcosis", text);
            Assert.Contains("The data of the category members are [consistent / not consistent] with the category hypothesis.", text);
            Assert.Contains("Category hypothesis: Short chain alcohols act by narcosis", text);
            Assert.DoesNotContain("Mechanistic similarity", text);
        }

        [Fact]
        public void CustomInfos_MoveUpAndDownWithinTheList_AndTellWhereFrom()
        {
            // Three InfoItemRef objects built the same way, so the asserts tell them apart by
            // position in the list.
            var infos = Enumerable.Range(0, 3).Select(i => new InfoItemRef(new CalculatorsValuesInfoItem(Enumerable.Empty<RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.CalculatorToolboxObjectInfo>()), 1)).ToList();
            var item = new WizardLayoutCustomInfosSectionItem { CustomInfos = infos.ToList() };
            var moves = new List<string>();
            // The handlers record the index that each event passes.
            item.ItemMovedUp += i => moves.Add($"up {i}");
            item.ItemMovedDown += i => moves.Add($"down {i}");

            // Moving the first item up does nothing and raises nothing, and the same holds for
            // moving the last item down. Then infos[2] moves up from index 2, giving [0,2,1], and
            // infos[0] moves down from index 0, giving [2,0,1]. So only "up 2" and "down 0" are
            // recorded.
            item.MoveItemUp(infos[0]);
            item.MoveItemDown(infos[2]);
            item.MoveItemUp(infos[2]);
            item.MoveItemDown(infos[0]);

            Assert.Equal(new[] { "up 2", "down 0" }, moves);
            Assert.Equal(new[] { infos[2], infos[0], infos[1] }, item.CustomInfos);
        }

        [Fact]
        public void ItemStates_DriveBackNextAndFinish()
        {
            // Four items, with item 2 marked Ignored before any move; that mark is the first
            // recorded change.
            var navigator = new WizardNavigator(4);
            var changes = new List<(int, WizardItemState)>();
            navigator.StateChanged += (s, e) => changes.Add((e.Index, e.State));
            navigator.SetState(2, WizardItemState.Ignored);

            // The first move lands on item 0, where Back is not possible. Finish stays off while
            // item 3 has not been visited.
            Assert.True(navigator.MoveTo(navigator.Next));
            Assert.False(navigator.CanGoBack);
            Assert.False(navigator.CanFinish);
            Assert.True(navigator.MoveTo(navigator.Next));
            // Next skips the ignored item 2. MoveTo(2) is refused and raises no change.
            Assert.Equal(3, navigator.Next);
            Assert.False(navigator.MoveTo(2));
            Assert.True(navigator.MoveTo(3));
            Assert.True(navigator.CanFinish);
            // Previous also skips item 2, going from 3 back to 1.
            Assert.Equal(1, navigator.Previous);

            // Putting item 2 back to Undefined turns Finish off again.
            navigator.SetState(2, WizardItemState.Undefined);
            Assert.False(navigator.CanFinish);
            // On each move, the item being left is marked not visited before the new item is
            // marked visited.
            Assert.Equal(new[]
            {
                (2, WizardItemState.Ignored), (0, WizardItemState.CompletedAndIsCurrentlyVisited), (0, WizardItemState.CompletedButIsCurrentlyNotVisited),
                (1, WizardItemState.CompletedAndIsCurrentlyVisited), (1, WizardItemState.CompletedButIsCurrentlyNotVisited),
                (3, WizardItemState.CompletedAndIsCurrentlyVisited), (2, WizardItemState.Undefined)
            }, changes);
        }

        [Fact]
        public async Task LayoutCache_GivesBackTheEditedLayouts()
        {
            var client = TheProgram.Start();
            var document = await client.CreateNewDocumentAsync("Cache", StereoMode.IgnoreStereo);
            var list = await client.SearchByNameAsync(document, "Phenol", SearchNameOptions.ExactMatch);
            // CCRF layouts are keyed by document and list id. Prediction layouts are keyed by
            // chemical, data id and producer.
            var cache = new ReportLayoutCache();
            var layout = new CcrfReportLayoutTB4();
            var userData = new CategoryUserDataTB4 { Hypothesis = "edited" };

            cache.Cache(document.Id, list.Id, layout, userData);
            cache.Cache(document.Id, list.Id, new DataMatrixReportLayout { UseOnlyLoadedData = true });
            var chemical = new Chemical(list, list.Single());
            // A result with every part null. Assert.Same checks only that the cache hands back the
            // same reference.
            var prediction = new Toolbox.Client.Declarations.Report.ReportLayoutResult(null, null, null, null);
            cache.Cache(chemical, 4, list.Document.OwnerClient.StaticProducers.RootProducers[0], prediction);

            Assert.True(cache.GetCcrfReportLayout(document.Id, list.Id, out var cachedLayout, out var cachedUserData));
            Assert.Same(layout, cachedLayout);
            Assert.Equal("edited", cachedUserData.Hypothesis);
            // Giving the document id as the list id misses the entry, so the lookup returns false.
            Assert.False(cache.GetCcrfReportLayout(document.Id, document.Id, out _, out _));
            Assert.Null(cache.GetDataMatrixReportLayout(document.Id, list.Id));
            Assert.Same(prediction, cache.GetPredictionPdfLayout(chemical, 4, list.Document.OwnerClient.StaticProducers.RootProducers[0]));
            // The same chemical and producer with data id 5 instead of 4 misses the entry and
            // gives null.
            Assert.Null(cache.GetPredictionPdfLayout(chemical, 5, list.Document.OwnerClient.StaticProducers.RootProducers[0]));
        }

        [Theory]
        [InlineData(new[] { "Aquatic Toxicity" }, new[] { "Aquatic Toxicity" }, EndpointPathMatchResult.SamePath)]
        [InlineData(new[] { "Aquatic Toxicity" }, new[] { "Aquatic Toxicity", "LC50" }, EndpointPathMatchResult.HardPathDescendant)]
        [InlineData(new[] { "Aquatic Toxicity" }, new[] { "Genetic Toxicity" }, EndpointPathMatchResult.NoMatch)]
        public void QsarsOfAnEndpoint_AreThoseAtItsPathOrBelow(string[] endpoint, string[] qsar, EndpointPathMatchResult expected)
        {
            // An identical path gives SamePath, and a QSAR path that extends the endpoint's path
            // gives HardPathDescendant. A different first segment gives NoMatch.
            Assert.Equal(expected, EndpointMatchHelper.HardPathsMatch(new RigidPath(endpoint), new RigidPath(qsar)));
        }
    }
}
