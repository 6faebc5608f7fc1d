/*
 * Supplies a Sort submenu with Ascending and Descending entries for a data matrix tree cell,
 * disabled when the current list is a gap filling state list. Each entry runs SortInternal, which
 * makes two sort-list session calls through the imported client service. The first call carries no
 * sort type and returns the units that can be sorted against. The second call performs the sort
 * using the chosen unit, and when several units come back, the imported dialog service asks the
 * user to pick one.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;
using System.Linq;
using Toolbox.General.Tools;
using Lang = Toolbox.Modules.Menus.Properties.Lang;
using RENDALOR.Localization;

namespace Toolbox.Modules.Menus.DataMatrixMenus;

[PartCreationPolicy(CreationPolicy.Shared)]
[Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
public class MP_DM_Tree_Sort : IMenuItemsProvider<DM_TreeCellContext>
{
    private DM_TreeCellContext _context;
    private IDialogService _dialogService;
    private IToolboxClientService _clientService;

    public DM_TreeCellContext Context
    {
        get => _context;
        set => _context = value;
    }

    public int Order => 30;

    public IEnumerable<object> MenuItems
    {
        get
        {
            // Always returns exactly one entry, the Sort submenu; only its enabled state depends
            // on Context.
            var items = new List<object?>();
            var sortList = new MenuItem()
            {
                Header = Lang.ResourceManager.Translate("MenuItem.Sort"),
                IsEnabled = !(Context.List is IGapFillingStateList)
            };

            var children = sortList.Items;

            children.Add(new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.Ascending"), Command = new ActionCommand(OnSortAscending),
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Ascending")
            });

            children.Add(new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.Descending"), Command = new ActionCommand(OnSortDescending),
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Descending")
            });

            items.Add(sortList);

            return items;
        }
    }

    [Import]
    public IDialogService DialogService
    {
        get => _dialogService;
        set => _dialogService = value;
    }

    [Import()]
    public IToolboxClientService ClientService
    {
        get => _clientService;
        set => _clientService = value;
    }

    /// <summary>
    /// Context is read again after the first await, so the second call uses whatever Context holds
    /// at that point.
    /// </summary>
    private async Task SortInternal(SortType sortType)
    {
        var sortListResult =
            await ClientService.Client.ExecuteSessionActionAsync<SortListParameters, SortListResult>(
                Lang.ResourceManager.Translate("Action.SortingList"), Context.Document, Context.List,
                new SortListParameters(Context.ResultProducer.Id, Context.List.Id, Context.Document.Id), true);

        // Traced: with one unit it is used directly; with three the dialog is shown and its
        // selection is used; with none, FirstOrDefault gives null and the sort is still requested
        // without a unit.
        var sortCriteria = sortListResult.Units.FirstOrDefault();

        if (sortListResult.Units.Count > 1)
        {
            // Prompt dialog with available units
            object? result = null;

            // A false return or a null selection cancels the sort; a selection that is not a
            // SortCriteria leaves sortCriteria null through the as cast, and sorting still
            // proceeds.
            if (DialogService.SelectOne(Lang.ResourceManager.Translate("SelectSortingCriteria"), "SingleSelection_List", sortListResult.Units,
                ref result) && result != null)
            {
                sortCriteria = result as SortCriteria;
            }
            else
            {
                // Dialog cancelled, return without sorting
                return;
            }
        }

        // This constructor adds the sort direction, and UnitToSortAgainst carries the unit chosen
        // above.
        var sortListParameters = new SortListParameters(sortType, Context.ResultProducer.Id, Context.List.Id, Context.Document.Id)
        {
            UnitToSortAgainst = sortCriteria
        };

        await ClientService.Client.ExecuteSessionActionAsync<SortListParameters, SortListResult>(
            Lang.ResourceManager.Translate("Action.SortingList"), Context.Document, Context.List, sortListParameters, true);
    }

    /// <summary>
    /// Being async void, the method hands the command no task, so an exception from SortInternal
    /// does not reach the command's caller.
    /// </summary>
    private async void OnSortAscending()
    {
        await SortInternal(SortType.Ascending);
    }

    private async void OnSortDescending()
    {
        await SortInternal(SortType.Descending);
    }
}
