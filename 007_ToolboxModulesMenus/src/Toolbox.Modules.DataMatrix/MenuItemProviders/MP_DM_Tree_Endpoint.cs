/*
 * Builds the context-menu entries for a data-matrix tree cell whose result producer is a tree-node
 * endpoint, all grouped under one target-endpoint submenu. Each entry wraps a private method in a
 * command, and some entries also take a can-execute check that reads the same Context. Defining
 * from the clicked row, defining from the clipboard and clearing all go through DefineEpAsync,
 * which passes a designation, or null to clear, to the client service for Context.List. Copy and
 * paste exchange a reference string that DesignationHelper builds or parses.
 */
using RENDALOR.UI.WPF.Tools.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures.ResultProducers.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Helper;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Lamar;
using RENDALOR.StructureMap2;
using CommonServiceLocator;
using RENDALOR.Localization;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.DataMatrix.MenuItemProviders
{
    /// <summary>
    /// Under MEF's NonShared policy each import gets its own instance, so the Context assigned to
    /// one provider does not carry over to another menu.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    public class MP_DM_Tree_Endpoint : IMenuItemsProvider<DM_TreeCellContext>
    {
        private DM_TreeCellContext _context;
        private IToolboxCommandInvokeService _commandInvokeService;

        public DM_TreeCellContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public int Order => 20;

        [Import]
        public IToolboxCommandInvokeService CommandInvokeService
        {
            get
            {
                return _commandInvokeService;
            }
            set
            {
                _commandInvokeService = value;
            }
        }

        public IEnumerable<object> MenuItems
        {
            get
            {
                // MenuItems is an iterator, so this check runs each time the sequence is
                // enumerated, not when the property is read. For rows that are not endpoints it
                // yields nothing, so no submenu appears.
                if (Context.ResultProducer is not ITreeNodeEndpoint)
                    yield break;

                yield return new MenuItem()
                {
                    Header = Lang.ResourceManager.Translate("Header.TargetEndpoint"),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Target endpoint"),
                    Items =
                    {
                    new ToolboxMenuItem()
                    {
                        // Copy is enabled only on an endpoint row, and only when the list already
                        // has a target endpoint with a producer.
                        Header = Lang.ResourceManager.Translate("Header.Copy"),
                        Command = new ActionCommand(CopyToClipboard, IsCopyAllowed),
                        Icon = MenuItemsIconProvider.GetMenuItemIcon("Copy")
                    },
                    new MenuItem()
                    {
                        Header = Lang.ResourceManager.Translate("Header.Define"),
                        Command = new ActionCommand(SelectTargetEndpointInTree,null),
                        Icon = MenuItemsIconProvider.GetMenuItemIcon("Define")
                    },
                    new ToolboxMenuItem()
                    {
                        Header = Lang.ResourceManager.Translate("Header.DefineHere"),
                        Command = new ActionCommand(DefineHere,IsEndpointRow),
                        Icon = MenuItemsIconProvider.GetMenuItemIcon("Define here")
                    },
                     new ToolboxMenuItem()
                    {
                        Header = Lang.ResourceManager.Translate("Header.DefineClipboard"),
                        Command = new ActionCommand(DefineFromClipboard,null),
                        Icon = MenuItemsIconProvider.GetMenuItemIcon("Define from clipboard")
                    },
                    new MenuItem()
                    {
                        Header = Lang.ResourceManager.Translate("Header.Undefine"),
                        Command = new ActionCommand(Undefine,IsUndefineAllowed),
                        Icon = MenuItemsIconProvider.GetMenuItemIcon("Undefine")
                    }
                    }
                };
            }
        }

        private void SelectTargetEndpointInTree()
        {
            // The service is resolved through the service locator here, not through the imported
            // property. InvokeAsync queues the call on the UI dispatcher, so
            // Context.ResultProducer is read when the queued lambda runs, not at click time.
            IToolboxCommandInvokeService commandInvokeService = ServiceLocator.Current.GetInstance<IToolboxCommandInvokeService>();
            Application.Current.Dispatcher.InvokeAsync(() => commandInvokeService.Invoke(ToolboxConstants.IC_SelectTargetEndpoint, Context.ResultProducer));
        }

        private async void DefineFromClipboard()
        {
            DesignationOrdered? endpoint = null;
            List<DesignationOrdered>? supportingEndpoints = null;
            // Any exception from clipboard access or from parsing drops the paste silently.
            try
            {
                string? data = Clipboard.GetText();
                if (!string.IsNullOrEmpty(data))
                {
                    data = data.Trim();
                    endpoint = DesignationHelper.FromREF(data, out supportingEndpoints);
                }
            }
            catch (Exception)
            {
                return;
            }

            // A reference that parses to nothing, or to an empty rigid path, is ignored.
            if (endpoint == null || !endpoint.RigidPath.Any())
                return;
            IReadOnlyList<IResultProducer> topList = Context.List.RootProducers;
            // The endpoint is defined only if every segment of its path matches a caption in the
            // current tree.
            if (CheckPathExist(topList, endpoint.RigidPath))
            {
                await DefineEpAsync(endpoint, supportingEndpoints);
            }
        }

        /// <summary>
        /// Walks down one tree level per path segment and compares captions case-insensitively
        /// through ToLower. For example, the path ["A","b"] with a root "a" that has a child "B"
        /// matches at index 0 and at index 1, and index 2 reaches Count, so the method returns
        /// true. Only the first sibling with a matching caption is followed. If a duplicate caption
        /// holds the path only under a later sibling, the result is false.
        /// </summary>
        private bool CheckPathExist(IReadOnlyList<IResultProducer> startingList, IRigidPath path, int childindex = 0)
        {
            if (childindex >= path.Count)
                return true;

            IResultProducer? next = startingList.FirstOrDefault(x => x.Caption.ToLower() == path[childindex].ToLower());
            if (next == null)
                return false;

            return CheckPathExist(next.ChildNodes, path, childindex + 1);
        }

        private async Task DefineEpAsync(DesignationOrdered? endpoint, List<DesignationOrdered>? supportingEndpoints = null)
        {
            // A busy list makes the request return at once without queueing it.
            if (Context.List.IsBusy)
                return;
            // A null list of supporting endpoints becomes an empty list, so the wrapper always
            // gets a list.
            supportingEndpoints ??= new List<DesignationOrdered>();
            
            // A null endpoint here is how Undefine clears the target.
            await StructureMapContainer.Container.GetInstance<IToolboxClient>().SetTargetEndpointAsync(Context.List, new DesignationOrderedWithRelevant(endpoint, supportingEndpoints),false);
        }

        private async void DefineHere()
        {
            if (Context?.ResultProducer is not ITreeNodeEndpoint ep)
                return;

            // The designation comes only from the clicked row's path, description and flex path
            // names, with no supporting endpoints.
            DesignationOrdered designation = new(ep.RigidPath, ep.Description, ep.FlexPathNames);
            await DefineEpAsync(designation);
            // The simple legend is shown after the await, even when DefineEpAsync returned early
            // because the list was busy.
            CommandInvokeService.Invoke(ToolboxConstants.IC_ShowSimpleColorLegend, null);
        }

        private async void Undefine()
        {
            await DefineEpAsync(null);
        }

        private void CopyToClipboard()
        {
            // Copies the list's current target endpoint, not the clicked row. A missing target or
            // a producer that is not an ITreeNodeEndpoint throws, the catch swallows it, and the
            // clipboard is left unchanged.
            try
            {
                ITargetEndpoint targetEndpoint = Context.List.TargetEndpoint;
                string reference = DesignationHelper.CreateREF21((ITreeNodeEndpoint)targetEndpoint.Producer, targetEndpoint.RelevantProducers);
                Clipboard.SetDataObject(reference);
            }
            catch (Exception)
            {
            }
        }

        private bool IsCopyAllowed()
        {
            if (!IsEndpointRow())
                return false;
            return Context.List.TargetEndpoint?.Producer != null;
        }

        private bool IsUndefineAllowed()
        {
            if (!IsEndpointRow())
                return false;

            // Lists that implement IGapFillingStateList never enable Undefine, even when a target
            // is set.
            if (Context.List is IGapFillingStateList)
                return false;

            return Context.List.TargetEndpoint?.Producer != null;
        }

        private bool IsEndpointRow()
        {
            if (Context.ResultProducer is not ITreeNodeEndpoint)
                return false;
            return true;
        }
    }
}
