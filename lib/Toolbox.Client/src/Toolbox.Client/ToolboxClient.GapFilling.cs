/*
 * Builds a gap filling list in several steps. It creates a sub-list of the category that includes
 * the target, sets the endpoint as the target endpoint, and builds entry options with one X
 * descriptor and the endpoint as Y. It then asks a new session for the first state. Only after
 * that state succeeds does the state list replace the plain list in the document's tree; on
 * failure the sub-list is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.General.ChemicalList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;
using Toolbox.General.Predictions;

namespace Toolbox.Client
{
    public partial class ToolboxClient
    {
        public async Task<IGapFillingStateList> CreateGapFillingListAsync(IChemicalList category, ChemicalRef target, IReadOnlyList<string> endpointPath,
            string descriptor, ToolboxPredictionApproach approach)
        {
            // The target is appended only when the category lacks its id, so it appears once.
            var chemicals = category.Any(c => c.Id == target.Id) ? category.ToList() : category.Concat(new[] { target }).ToList();
            // The caption joins the path: endpoint path "A", "B" gives "Gap filling: A / B".
            var list = await CreateSubListAsync($"Gap filling: {string.Join(" / ", endpointPath)}", ChemListType.GapFilling, string.Empty,
                category, category, chemicals, target);
            // A null sub-list stops the process before any endpoint is set.
            if (list == null)
            {
                throw new InvalidOperationException("The gap filling list could not be made.");
            }

            // the list's target endpoint is the endpoint's row, set as a category's target is
            await SetTargetEndpointAsync(list, new DesignationOrderedWithRelevant(new DesignationOrdered(endpointPath, new Description(), Array.Empty<string>()), null), false);

            // the descriptor's values come in its calculator's unit (no unit otherwise); the endpoint's data are taken as the calculation aggregates them
            var unit = Calculators.FirstOrDefault(c => c.Caption == descriptor)?.Unit ?? NoUnit.UnknownDataType;
            // Y uses the path's last element with no unit; Apply later fills the unit from the
            // first state's view.
            var entry = new GFStateEntryOptions
            {
                EndpointPath = endpointPath.ToList(),
                XDescriptors = new List<Tuple<GfDataSourceOptions, DataUseOptions>>
                {
                    Tuple.Create((GfDataSourceOptions)new ClientDataSourceOptions(EnGfDataSourceType.Descriptor, descriptor, new GfDataOptions(unit)), DataUseOptions.Client)
                },
                YDataOptions = new ClientDataSourceOptions(EnGfDataSourceType.Descriptor, endpointPath.Last(), new GfDataOptions((RENDALOR.UoM.Interfaces.IUnitInfo)null))
            };
            // The Y data are aggregated the same way as the calculation options.
            entry.YDataOptions.DataOptions.AggregationType = entry.CalcOptions.DataAggregationType;
            entry.PredictionOptions.approach = approach;

            var session = new GapFillingSession(this);
            // The target's SMILES is read once here and stored with the target.
            var gapFillingList = new GapFillingStateList(list, new GfTargetChemical(target, GetSmiles(target)), entry, session);
            // This first state goes through Apply before the list enters the tree.
            var result = await session.MakeStateAsync(gapFillingList, "Gap filling");
            if (!result.Success)
            {
                // a refused start leaves no list behind
                await DeleteChemicalListAsync(list);
                throw new InvalidOperationException(result.ErrorMessage);
            }

            // the document's tree holds the state list (the report and the menus look the gap filling lists up there)
            ((ChemicalList)list.Parent).ReplaceChild(list, gapFillingList);
            // The list's parent must be a ChemicalList; otherwise the cast throws after the state
            // was made.
            return gapFillingList;
        }

        public ServerMode ServerMode => _toolboxObjects.Value.ServerMode;

        public async Task<IReadOnlyList<string>> GetCategoryOfAsync(IChemicalList list, ProfilerToolboxObjectInfo profiler, string options,
            IReadOnlyList<ChemicalRef> chemicals, string metabolism)
        {
            // The profiler's caption names the running action. The server receives the document,
            // the list, the profiler and the chemical ids, and a failed call throws with its
            // message.
            var result = await ExecuteSessionActionAsync<SessionGetCategoryOfParameters, SessionGetCategoryOfResult>(
                profiler.Caption, list.Document, list,
                new SessionGetCategoryOfParameters(list.Document.Id, list.Id, profiler.Guid, chemicals.Select(c => c.Id).ToList()));
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }

            return result.Categories;
        }
    }
}
