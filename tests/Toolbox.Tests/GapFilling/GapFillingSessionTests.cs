using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.UoM;
using RENDALOR.UoM.Interfaces;
using Toolbox.App.GapFilling;
using Toolbox.App.Services;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Predictions;
using Toolbox.UI.WPF.Controls.GapFilling.Factory;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;
using Xunit;

namespace Toolbox.Tests.GapFilling
{
    /// <summary>
    /// A gap filling as the program shows it, over the program's client and the stand-in: the host starts it (read-across on
    /// the first calculator) on the target's cell of the fish LC50 row of a category, and a view model shows the host's views
    /// of the state with its options loader (what the session control and the view model's Initialize join without WPF).
    /// </summary>
    internal sealed class ShownGapFilling
    {
        public static readonly string[] FishLC50 = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };

        public ToolboxClient Client { get; private init; }

        public IGapFillingStateList List { get; private init; }

        public GapFillingSessionControlViewModel ViewModel { get; private set; }

        public OptionsModulesLoader Loader => ViewModel.OptionsModuleLoader;

        public static Guid Id(string name) => TheProgram.Server.Store.Chemicals.Single(c => c.Names[0] == name).Id;

        public static async Task<IChemicalList> CategoryAsync(ToolboxClient client, params string[] names) =>
            await client.CreateSubListAsync("Category", ChemListType.UserSelection, string.Empty, await client.CreateNewDocumentAsync("Gap filling", StereoMode.IgnoreStereo),
                null, names.Select(n => new ChemicalRef(Id(n))));

        public static async Task<ShownGapFilling> StartAsync(string target, params string[] category)
        {
            var client = TheProgram.Start();
            var list = await client.CreateGapFillingListAsync(await CategoryAsync(client, category), new ChemicalRef(Id(target)), FishLC50,
                client.Calculators.First().Caption, ToolboxPredictionApproach.ReadAcross);
            var shown = new ShownGapFilling { Client = client, List = list };
            await shown.ShowAsync();
            return shown;
        }

        /// <summary>
        /// Shows the list's state anew (as the host does on each state): a view model with its loader, the list and the host's views.
        /// </summary>
        public async Task ShowAsync()
        {
            await List.ActiveGapFillingSession.MakeViewsAsync(List, null);
            ViewModel = new GapFillingSessionControlViewModel { OptionsModuleLoader = new OptionsModulesLoader { ClientService = new ToolboxClientService() } };
            Loader.ViewModel = ViewModel;
            Loader.Initialize(null);
            typeof(GapFillingSessionControlViewModel).GetProperty(nameof(ViewModel.ChemicalList)).SetValue(ViewModel, List);
            ViewModel.Views = new ObservableCollection<GapFillingView>((await GapFillingViews.BuildAsync(List, Client, _ => { })).OrderBy(v => v.Priority));
            typeof(GapFillingSessionControlViewModel).GetMethod("LoadPredictionDescriptors", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ViewModel, null);
        }

        /// <summary>
        /// Makes the view active and draws it with the session control's view factory.
        /// </summary>
        public LineViewControl Draw(GapFillingView view)
        {
            typeof(GapFillingSessionControlViewModel).GetField("mActiveView", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ViewModel, view);
            var factory = new ViewFactory { Container = new CompositionContainer(new TypeCatalog(typeof(LineViewControl))) };
            return (LineViewControl)(ViewModel.ActiveModel = factory.GetControlForView(ViewModel, null, List));
        }

        public static async Task WaitUntil(Func<bool> done)
        {
            for (var i = 0; i < 100 && !done(); i++)
            {
                await Task.Delay(50);
            }
        }
    }

    /// <summary>
    /// The actions of a gap filling session through Toolbox.UI.WPF.Controls.GapFilling's view model and options loader with the host's views: fish LC50
    /// (mg/L) against log Kow.
    /// </summary>
    public class GapFillingSessionTests
    {
        [Fact]
        public async Task TheStart_ReadsAcrossFromTheAnalogues()
        {
            // p-Cresol from benzene (5.3) and phenol (8.9), both among the 5 nearest analogues
            var shown = await ShownGapFilling.StartAsync("p-Cresol", "Benzene", "Phenol");

            Assert.Equal(7.1, shown.List.StateInformation.Prediction.Value, 6);
            Assert.Equal(new[] { "log Kow" }, shown.ViewModel.ActiveDescriptors.Select(d => d.Name));
        }

        [Fact]
        public async Task AStartOnARowWithoutData_IsRefusedAndLeavesNoList()
        {
            var client = TheProgram.Start();
            var category = await ShownGapFilling.CategoryAsync(client, "Benzene", "Phenol");

            await Assert.ThrowsAsync<InvalidOperationException>(() => client.CreateGapFillingListAsync(category, new ChemicalRef(ShownGapFilling.Id("p-Cresol")),
                ShownGapFilling.FishLC50.Take(2).ToList(), "log Kow", ToolboxPredictionApproach.ReadAcross));

            Assert.Empty(category.ChildLists);
        }

        [Fact]
        public async Task TheTrendOption_PredictsFromTheLeastSquaresLine_AndItsStatisticsGiveQ2()
        {
            // x = 2.13, 2.73, 3.15, 1.46; y = 5.3, 5.5, 4.2, 8.9: mean x 2.3675, mean y 5.975, Sxy = -4.05525, Sxx = 1.623675; o-Xylene at 3.12
            var shown = await ShownGapFilling.StartAsync("o-Xylene", "Benzene", "Toluene", "Ethylbenzene", "Phenol");
            var list = shown.List;

            shown.Loader.GetReadAcrossNodes().Single(n => n == shown.Loader.GapFillingApproach).Children.Single().CommandAction.Execute(null);
            await ShownGapFilling.WaitUntil(() => list.StateInformation.StatisticsNames.Contains("Slope"));
            await shown.ShowAsync();
            shown.ViewModel.Views.OfType<CartesianStatisticsView>().Single().CalculateQ2Command().Execute(null);
            var session = (GapFillingSession)list.ActiveGapFillingSession;
            await ShownGapFilling.WaitUntil(() => session.Q2 != null);

            Assert.Equal(ToolboxPredictionApproach.TrendAnalysis, list.StateEntryOption.PredictionOptions.approach);
            Assert.Equal(5.975 - 4.05525 / 1.623675 * 0.7525, list.StateInformation.Prediction.Value, 6);
            // leave-one-out: the line through the other three misses each point by -1.773025, 0.643239, 0.480981, 2.712100;
            // PRESS 11.144205, total sum of squares 12.3875 (0.455625 + 0.225625 + 3.150625 + 8.555625), Q2 = 1 - PRESS / 12.3875
            Assert.Equal("0.100367", list.StateInformation.StatisticsValues[list.StateInformation.StatisticsNames.IndexOf("Q2")]);
            Assert.Equal(0.100367, session.Q2);
        }

        [Fact]
        public async Task ARefusedChange_KeepsTheDescriptorsAndTheApproach()
        {
            var shown = await ShownGapFilling.StartAsync("p-Cresol", "Benzene");
            var list = shown.List;

            var descriptors = await shown.ViewModel.StartSwitchCalculatorDescriptors(new[] { new Descriptor { Name = "Boiling point" } });
            var trend = await list.ActiveGapFillingSession.ChangeGapFillingApproach(list, ToolboxPredictionApproach.TrendAnalysis);

            Assert.Contains("Boiling point", descriptors.ErrorMessage);
            Assert.Contains("two descriptor values", trend.ErrorMessage);
            Assert.Equal(ToolboxPredictionApproach.ReadAcross, list.StateEntryOption.PredictionOptions.approach);
            Assert.True((await shown.ViewModel.StartSwitchCalculatorDescriptors(shown.ViewModel.ActiveDescriptors)).Success);
        }

        [Fact]
        public async Task ACalculatorInTheUnitChosen_GivesTheStateItsValuesInThatUnit()
        {
            // molecular weights (g/mol): benzene C6H6 78.11, phenol C6H6O 94.11
            var shown = await ShownGapFilling.StartAsync("p-Cresol", "Benzene", "Phenol");
            await shown.ViewModel.StartSwitchCalculatorDescriptors(shown.ViewModel.AllDescriptors.Where(d => d.Name == "Molecular weight"));
            await shown.ShowAsync();
            // the unit chosen for the descriptor of the X axis (Change descriptor units)
            shown.ViewModel.SelectedDescriptorX = shown.ViewModel.ActiveDescriptors.Single();
            shown.ViewModel.SelectedDescriptorX.Units = FamilyGroup.Default.Unit("kg/mol");

            var result = await shown.ViewModel.StartSwitchCalculatorDescriptors(shown.ViewModel.ActiveDescriptors);

            Assert.True(result.Success, result.ErrorMessage);
            var x = shown.List.StateInformation.AnalogueChemicalsVariability.RawXData["Molecular weight"];
            Assert.Equal(0.07811, x.Item1.Value, 6);
            Assert.Equal(0.09411, x.Item2.Value, 6);
        }
    }
}
