/*
 * Supplies the Function submenu for a data matrix tree cell, offering four checkable result
 * filters: All (filter off), Average, Min and Max. MenuItems reads the injected Context each time
 * it is enumerated and builds the submenu only for tree node endpoints. All four items share one
 * command whose parameter is the item's ResultFilterType. Choosing a filter other than the current
 * one sends a filter-results session action through the imported client service, carrying the
 * list, document and producer ids.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;
using RENDALOR.Localization;
using Lang = Toolbox.Modules.Menus.Properties.Lang;

namespace Toolbox.Modules.Menus.DataMatrixMenus;

/// <summary>
/// One shared instance serves every request, so Context is overwritten per request and must be set
/// before MenuItems is enumerated.
/// </summary>
[PartCreationPolicy(CreationPolicy.Shared)]
[Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
public class MP_DM_Tree_Function : IMenuItemsProvider<DM_TreeCellContext>
{
    private DM_TreeCellContext _context;
    private IToolboxClientService _clientService;

    public DM_TreeCellContext Context
    {
        get => _context;
        set => _context = value;
    }

    public int Order => 30;

    /// <summary>
    /// Builds one filter entry, shown checked when the producer's current filter equals filterType
    /// and unchecked when ResultProducer is null; the icon key is "Function" joined with the
    /// translated header text.
    /// </summary>
    private MenuItem GetMenuItem(string content, ResultFilterType filterType, ParameterCommand command)
    {
        return new MenuItem()
        {
            Header = content,
            Icon = MenuItemsIconProvider.GetMenuItemIcon("Function" + content),
            IsCheckable = true,
            IsChecked = Context.ResultProducer?.ResultsFilter == filterType,
            CommandParameter = filterType,
            Command = command
        };
    }

    public IEnumerable<object> MenuItems
    {
        get
        {
            // The getter is an iterator, so this test runs only when the caller enumerates the
            // result; for any other producer, including null, the sequence is empty.
            if (Context.ResultProducer is ITreeNodeEndpoint)
            {
                var filterTypeChangedCommand = new ParameterCommand(OnFilterTypeChanged);

                yield return new MenuItem
                {
                    Header = Lang.ResourceManager.Translate("MenuItem.Function"),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Function"),
                    Items =
                    {
                        GetMenuItem(Lang.ResourceManager.Translate("Check.All"), ResultFilterType.Off, filterTypeChangedCommand),
                        GetMenuItem(Lang.ResourceManager.Translate("Check.Average"), ResultFilterType.Average, filterTypeChangedCommand),
                        GetMenuItem(Lang.ResourceManager.Translate("Check.Min"), ResultFilterType.Min, filterTypeChangedCommand),
                        GetMenuItem(Lang.ResourceManager.Translate("Check.Max"), ResultFilterType.Max, filterTypeChangedCommand),
                    }
                };
            }
        }
    }

    private void OnFilterTypeChanged(object commandParameter)
    {
        var newFilterType = (ResultFilterType)commandParameter;

        // Re-selecting the filter that is already active does nothing, so no session action is
        // sent.
        if (Context.ResultProducer.ResultsFilter != newFilterType)
        {
            var sessionParameters = new SessionFilterResultsParameters(
                Context.List.Id,
                Context.Document.Id,
                Context.ResultProducer.Id,
                newFilterType);

            // The returned task is not awaited, so the handler returns without waiting for the
            // filtering to finish.
            ClientService.Client.ExecuteSessionActionAsync<SessionFilterResultsParameters,
                SessionFilterResultsResult>(Lang.ResourceManager.Translate("Action.FilteringResults"),
                Context.Document,
                Context.List,
                sessionParameters, true);
        }
    }

    [Import()]
    public IToolboxClientService ClientService
    {
        get => _clientService;
        set => _clientService = value;
    }
}
