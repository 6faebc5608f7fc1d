using System.Linq;
using System.Threading.Tasks;
using Toolbox.App.Services;
using Toolbox.Client.Declarations;
using Toolbox.General;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Predictions;
using Toolbox.General.Server;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Tools;
using Xunit;

namespace Toolbox.Tests.Menus
{
    /// <summary>
    /// The ids that the data cell's "Delete predictions" and "Transfer to target" (the Menus module) rest on, over the program's
    /// client and the stand-in. Their menu items, the document tree and the dialogs are WPF: the steps without them run here.
    /// </summary>
    public class PredictionMenusTests
    {
        private static readonly string[] FishRow = { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" };

        /// <summary>
        /// The data cell of the chemical in the fish row of the store's alcohols.
        /// </summary>
        private static async Task<DM_DataCellContext> CellAsync(string chemical)
        {
            // Each call starts its own client, so each test works on its own document.
            var client = TheProgram.Start();
            var document = await client.CreateNewDocumentAsync("Predictions", StereoMode.IgnoreStereo);
            var list = await client.SearchByNameAsync(document, "anol", SearchNameOptions.Contains);
            // Single requires the first name to match exactly one chemical.
            var found = Enumerable.Range(0, list.Count).Select(list.Chemical).Single(c => c.Names[0] == chemical);
            return new DM_DataCellContext(new DataMatrixCell(false, document, list, list.FindResultProducer(FishRow), found, null));
        }

        [Fact]
        public async Task DeletePredictions_FindsTheGapFillingListOfTheAcceptedPrediction()
        {
            var cell = await CellAsync("1-Propanol");
            // The prediction is accepted before the delete, so the cell holds it when its
            // predictions are read.
            var gapFilling = await cell.Document.OwnerClient.CreateGapFillingListAsync(cell.List, cell.Chemical.ChemRef, FishRow, "log Kow",
                ToolboxPredictionApproach.ReadAcross);
            await gapFilling.ActiveGapFillingSession.AcceptPrediction(gapFilling);

            // the item's predictions of the cell, the ids deleted, and the gap filling list its reset looks up by them
            var predictions = DataMatrixTools.GetPredictionsFromSelectedCell(cell);
            // The reset finds gap filling lists through the prediction ids the delete returns, not
            // through the ids that were asked for.
            var deleted = await cell.Document.OwnerClient.DeletePredictionAsync(cell.Chemical, null, predictions);
            var reset = cell.Document.AllLists.OfType<IGapFillingStateList>().Where(l => deleted.DeletedPredictionIds.Contains(l.StateInformation.PredictionId));

            // Exactly one list matches, and it is the one created here.
            Assert.Same(gapFilling, Assert.Single(reset));
        }

        [Fact]
        public async Task TransferToTarget_TellsTheMeasuredValuesOfTheCellApart()
        {
            var cell = await CellAsync("Ethanol");

            // the data of the cell's chemical as the item asks the data use service for them (its dialog left out)
            var data = await new DataUseService { ClientService = new ToolboxClientService() }.GetDatDataDistribution(cell.List,
                new[] { (ITreeNodeEndpoint)cell.ResultProducer }, false, chemicalIds: new[] { cell.Chemical.ChemRef.Id });

            // Ethanol's fish cell holds two measured values. Distinct keeps an id that appears
            // twice from being counted twice.
            Assert.Equal(2, data.Options.RemainingDataIds.Distinct().Count());
        }
    }
}
