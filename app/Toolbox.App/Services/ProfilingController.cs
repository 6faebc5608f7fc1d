/*
 * Wraps the session's profilers and metabolisms in two selection models, whose items carry their
 * objects, and exposes commands over them. Showing an about goes through the about visualizer for
 * the selected profiler, and each extra-action menu item hands the UI state current at click time
 * to the extra actions service.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using Prism.Commands;
using Toolbox.Client.Declarations.ExtraActions;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.Objects;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.TTSC;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Model;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The profilers and metabolisms of the session to choose from, their about and their extra actions. The program has no
    /// Profiling tab, so there is nothing to apply them to: <see cref="ApplyCommand"/> never runs.
    /// </summary>
    [Export(typeof(IProfilingController))]
    public class ProfilingController : IProfilingController
    {
        private readonly IToolboxClientService _clientService;
        private readonly IAboutVisualizer _aboutVisualizer;
        private readonly IExtraActionsService _extraActionsService;
        private readonly ICurrentUIStateService _uiStateService;

        [ImportingConstructor]
        public ProfilingController(IToolboxClientService clientService, IAboutVisualizer aboutVisualizer, IExtraActionsService extraActionsService,
            ICurrentUIStateService uiStateService)
        {
            _clientService = clientService;
            _aboutVisualizer = aboutVisualizer;
            _extraActionsService = extraActionsService;
            _uiStateService = uiStateService;
            // Each model gets a function that builds its items from the client's list under a
            // group name, each item keeping its toolbox object; the function is not called in this
            // constructor.
            ProfilingMethods = new TwoTierSelectionModel(() => _clientService.Client.Profilers
                .Select(p => new TwoTierSelectionExtendedItem("Profilers", p.Caption, p)).ToList(), true);
            MetabolismsMethods = new TwoTierSelectionModel(() => _clientService.Client.Metabolisms
                .Select(m => new TwoTierSelectionExtendedItem("Metabolisms", m.Caption, m)).ToList(), true);
            ApplyCommand = new DelegateCommand(() => { }, () => false);
            // Passes the selected item's object, and is enabled only when a selected item has an
            // object.
            ViewProfilerCommand = new DelegateCommand(() => _aboutVisualizer.ShowAbout(ProfilingMethods.SelectedItem?.ToolboxObject),
                () => ProfilingMethods.SelectedItem?.ToolboxObject != null);
            // Without this the command's enabled state would not be re-read as the profiler
            // selection changes.
            ProfilingMethods.SelectedItemChanged += (s, e) => ViewProfilerCommand.RaiseCanExecuteChanged();
        }

        public DelegateCommand ApplyCommand { get; }

        public DelegateCommand ViewProfilerCommand { get; }

        public ITwoTierSelection ProfilingMethods { get; }

        public ITwoTierSelection MetabolismsMethods { get; }

        /// <summary>
        /// A menu item for each extra action of the object, run on the current state of the user interface.
        /// </summary>
        public IList<object> GetExtraMenuItems(IToolboxObjectInfo tbObjectInfo)
        {
            // A null list of extra actions gives an empty list of menu items.
            return (tbObjectInfo.ExtraActions ?? Enumerable.Empty<Toolbox.General.ExtraAction.ExtraActionInfo>())
                .Select(action => (object)new MenuItem
                {
                    // The state is read when the item is clicked, not when the menu is built; the
                    // producer argument is null, so the action goes out with no producer id.
                    Header = action.Caption,
                    Command = new DelegateCommand(() => _extraActionsService.ExecuteExtraAction(action, new ExtraActionsClientArgs(_uiStateService.GetCurrentState(), null)))
                }).ToList();
        }
    }
}
