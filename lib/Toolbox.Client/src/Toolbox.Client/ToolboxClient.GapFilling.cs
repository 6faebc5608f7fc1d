using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.General.ChemicalList;
using Toolbox.General.Predictions;

namespace Toolbox.Client
{
    public partial class ToolboxClient
    {
        public async Task<IGapFillingStateList> CreateGapFillingListAsync(IChemicalList category, ChemicalRef target, IReadOnlyList<string> endpointPath,
            string descriptor, ToolboxPredictionApproach approach)
        {
            var chemicals = category.Any(c => c.Id == target.Id) ? category.ToList() : category.Concat(new[] { target }).ToList();
            var list = await CreateSubListAsync($"Gap filling: {string.Join(" / ", endpointPath)}", ChemListType.GapFilling, string.Empty,
                category, category, chemicals, target);
            if (list == null)
                throw new InvalidOperationException("The gap filling list could not be made.");

            var entry = new GFStateEntryOptions
            {
                EndpointPath = endpointPath.ToList(),
                XDescriptors = new List<Tuple<GfDataSourceOptions, DataUseOptions>>
                {
                    Tuple.Create(new GfDataSourceOptions(EnGfDataSourceType.Descriptor, descriptor, new GfDataOptions(null)), DataUseOptions.Client)
                }
            };
            entry.PredictionOptions.approach = approach;

            var session = new GapFillingSession(this);
            var gapFillingList = new GapFillingStateList(list, new GfTargetChemical(target, GetSmiles(target)), entry, session);
            var result = await session.MakeStateAsync(gapFillingList, "Gap filling");
            if (!result.Success)
                throw new InvalidOperationException(result.ErrorMessage);
            return gapFillingList;
        }
    }
}
