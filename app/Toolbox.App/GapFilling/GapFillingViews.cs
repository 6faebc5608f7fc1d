using System.Collections.Generic;
using System.Linq;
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
    /// the endpoint against the descriptor with the prediction, and the statistics of the model.
    /// </summary>
    public static class GapFillingViews
    {
        public static List<GapFillingView> Build(IGapFillingStateList list, IToolboxClient client)
        {
            var families = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            var state = list.GfView?.OfType<GfStateViewDataPoints>().FirstOrDefault();
            var approach = list.StateEntryOption.PredictionOptions.approach;
            var all = Calculators(client);
            var active = list.StateEntryOption.XDescriptors
                .Select(x => all.FirstOrDefault(d => d.Name == x.Item1.Name) ?? new Descriptor(x.Item1.Name, null, x.Item1) { Units = x.Item1.Unit ?? NoUnit.UnknownDataType })
                .ToList();
            var possible = all.Where(d => active.All(a => a.Name != d.Name)).ToList();

            var views = new List<GapFillingView> { new DescriptorsView(approach, active, possible) { StateViews = EnGfStateViewTypes.Descriptors } };
            if (state == null)
                return views;

            views.Add(new CartesianPointView(state, 1, state, families, active, all));
            var statistics = new GfStateView { ViewType = EnGfStateViewTypes.Statistics, Approach = approach, Caption = "Statistics" };
            var info = list.StateInformation;
            views.Add(new CartesianStatisticsView(statistics, new[] { info.StatisticsValues.ToList() }, new[] { "Statistic", "Value" }, info.StatisticsNames.ToList(),
                () => new ActionCommand(async () => await list.ActiveGapFillingSession.CalculateQ2(list)))
            {
                StateViews = EnGfStateViewTypes.Statistics,
                Priority = 2
            });
            return views;
        }

        /// <summary>
        /// The descriptors the client's calculators give
        /// </summary>
        public static List<Descriptor> Calculators(IToolboxClient client) =>
            client.Calculators.Select(c => new Descriptor { Name = c.Caption, Calculator = c, Units = NoUnit.UnknownDataType }).ToList();
    }
}
