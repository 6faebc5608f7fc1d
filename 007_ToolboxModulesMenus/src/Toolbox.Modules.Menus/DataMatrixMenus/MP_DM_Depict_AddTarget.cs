/*
 * Builds the "Add target" context menu for a depiction cell in the data matrix, with six sub-items
 * for adding a target chemical: by CAS number, name or structure, or by picking from a database,
 * an inventory or a file. Each sub-item's command passes a fixed command identifier to
 * OnCommandInvoke. That method hands the identifier to the imported command-invoke service on the
 * application dispatcher. The menu tree is rebuilt on every read of MenuItems, so no WPF elements
 * are shared between menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.General.ChemicalList;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.Menus.DataMatrixMenus;

[Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
[PartCreationPolicy(CreationPolicy.NonShared)]
// ReSharper disable once InconsistentNaming
public class MP_DM_Depict_AddTarget : IMenuItemsProvider<DM_DepictionCellContext>
{

    #region IMenuItemsProvider<DM_DepictionCellContext> Members

    public DM_DepictionCellContext Context { get; set; }
    public int Order => 16;

    [Import]
    public IToolboxCommandInvokeService CommandInvokeService { get; set; }

    /// <summary>
    /// Marshals the invocation onto the UI dispatcher with null arguments, so it works even if a
    /// command fires from another thread. Because this is async void and awaits the dispatcher
    /// operation, an exception thrown by Invoke surfaces on the captured synchronization context,
    /// because there is no caller task to receive it.
    /// </summary>
    async void OnCommandInvoke(string action) =>
        await Application.Current.Dispatcher.InvokeAsync(() => CommandInvokeService.Invoke(action, null));

    /// <summary>
    /// Each read creates new MenuItem instances, because a WPF element can have only one logical
    /// parent and cannot sit in two open menus at once.
    /// </summary>
    public IEnumerable<object> MenuItems
    {
        get
        {
            var menuAddTarget = new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.AddTarget"),
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Add target")
            };
            // InputGestureText only displays the key hint beside the header and binds no key here,
            // so F4/F5/F6/F8 work only if they are registered elsewhere.
            menuAddTarget.Items.Add(new MenuItem
            {
                Header = "CAS#",
                Command = new ActionCommand(() => OnCommandInvoke(ToolboxConstants.IC_SearchByCAS)),
                InputGestureText = "F4",
                Icon = MenuItemsIconProvider.GetMenuItemIcon("CAS#")
            });
            menuAddTarget.Items.Add(new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.Name"),
                Command = new ActionCommand(() => OnCommandInvoke(ToolboxConstants.IC_SearchByName)),
                InputGestureText = "F5",
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Name")
            });
            menuAddTarget.Items.Add(new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.Structure"),
                Command = new ActionCommand(() => OnCommandInvoke(ToolboxConstants.IC_SearchByStructure)),
                InputGestureText = "F6",
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Structure")
            });
            menuAddTarget.Items.Add(new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.SelectDB"),
                Command = new ActionCommand(() => OnCommandInvoke(ToolboxConstants.IC_SelectFromDatabase)),
                InputGestureText = "F8",
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Select from Database")
            });
            // The inventory and file entries carry no gesture hint, unlike the four entries above.
            menuAddTarget.Items.Add(new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.SelectInventory"),
                Command = new ActionCommand(() => OnCommandInvoke(ToolboxConstants.IC_SelectFromInventory)),
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Select from Inventory")
            });
            menuAddTarget.Items.Add(new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.SelectFile"),
                Command = new ActionCommand(() => OnCommandInvoke(ToolboxConstants.IC_SelectFromFile)),
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Select from File")
            });

            // A single top-level item is returned, and the six choices sit in its submenu.
            return new[]
            {
                menuAddTarget
            };
        }
    }
    #endregion
}
