using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UoM.Interfaces;
using Toolbox.Client.Declarations;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;

namespace Toolbox.App.GapFilling
{
    /// <summary>
    /// The views of a gap filling list's state as the session control shows them: the descriptors (active and possible),
    /// the endpoint against the descriptor with the prediction, the statistics of the model, and the first descriptor
    /// against another (the intercorrelation view, shown on asking).
    /// </summary>
    public static class GapFillingViews
    {
        /// <summary>
        /// The views of the list's state; the statistics view's Q2 command gives a refusal of Q2 to <paramref name="showRefusal"/>.
        /// </summary>
        public static async Task<List<GapFillingView>> BuildAsync(IGapFillingStateList list, IToolboxClient client, Action<string> showRefusal)
        {
            var families = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            var state = list.GfView?.OfType<GfStateViewDataPoints>().FirstOrDefault();
            var approach = list.StateEntryOption.PredictionOptions.approach;
            var all = Calculators(client);
            var active = list.StateEntryOption.XDescriptors
                .Select(x => all.FirstOrDefault(d => d.Name == x.Item1.Name) ?? new Descriptor(x.Item1.Name, null, x.Item1))
                .ToList();
            // an active descriptor is shown in the unit the state takes it in
            foreach (var (descriptor, x) in active.Zip(list.StateEntryOption.XDescriptors))
            {
                descriptor.Units = x.Item1.Unit ?? descriptor.Units ?? NoUnit.UnknownDataType;
            }

            var possible = all.Where(d => active.All(a => a.Name != d.Name)).ToList();

            var views = new List<GapFillingView> { new DescriptorsView(approach, active, possible) { StateViews = EnGfStateViewTypes.Descriptors } };
            if (state == null)
            {
                return views;
            }

            views.Add(new CartesianPointView(state, 1, state, families, active, all));
            var statistics = new GfStateView { ViewType = EnGfStateViewTypes.Statistics, Approach = approach, Caption = "Statistics" };
            var info = list.StateInformation;
            views.Add(new CartesianStatisticsView(statistics, new[] { info.StatisticsValues.ToList() }, new[] { "Statistic", "Value" }, info.StatisticsNames.ToList(),
                () => new ActionCommand(async () =>
                {
                    var refusal = await list.ActiveGapFillingSession.CalculateQ2(list);
                    if (refusal != null)
                    {
                        showRefusal(refusal);
                    }
                }))
            {
                StateViews = EnGfStateViewTypes.Statistics,
                Priority = 2
            });

            var other = all.FirstOrDefault(d => d.Name != active.FirstOrDefault()?.Name);
            if (active.Count > 0 && other != null)
            {
                var intercorrelation = (GfStateViewDataPoints)await list.ActiveGapFillingSession.GetIntercorrelationView(list,
                    Tuple.Create(active[0].Name, active[0].Units), Tuple.Create(other.Name, other.Units), true);
                views.Add(new CartesianPointView(intercorrelation, 3, intercorrelation, families, active, all));
            }

            return views;
        }

        /// <summary>
        /// The descriptors the client's calculators give.
        /// </summary>
        public static List<Descriptor> Calculators(IToolboxClient client) =>
            client.Calculators.Select(c => new Descriptor { Name = c.Caption, Calculator = c, Units = c.Unit ?? NoUnit.UnknownDataType }).ToList();
    }
}
