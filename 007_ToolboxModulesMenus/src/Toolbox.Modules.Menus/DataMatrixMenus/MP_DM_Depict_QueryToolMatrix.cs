/*
 * Provides a "Query tool matrix" menu item for a data-matrix depiction cell and registers Ctrl+F3
 * as a keyboard shortcut for the same action. Both the menu item and the shortcut end in
 * OnQueryTool. That method queues the query-tool command on the UI dispatcher with a fresh
 * argument object.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonServiceLocator;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.Menus.DataMatrixMenus;

[Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
[PartCreationPolicy(CreationPolicy.NonShared)]
// ReSharper disable once InconsistentNaming
public class MP_DM_Depict_QueryToolMatrix : IMenuItemsProvider<DM_DepictionCellContext>
{
    readonly ActionCommand _qtCommand;
    /// <summary>
    /// Static, so it is shared by all instances. Because the part is non-shared and a new instance
    /// is created per import, this flag keeps the shortcut from being registered once per instance.
    /// </summary>
    static bool _alreadyRegisterShortcuts;

    public MP_DM_Depict_QueryToolMatrix()
    {
        _qtCommand = new ActionCommand(OnQueryTool);
        // Only the first constructed instance registers its own _qtCommand, so Ctrl+F3 keeps
        // running through that first instance and its imported service.
        if (!_alreadyRegisterShortcuts)
        {
            ServiceLocator.Current.GetInstance<IKeyboardShortcutsService>()
                .RegisterShortcut(_qtCommand, Key.F3, ModifierKeys.Control);

            _alreadyRegisterShortcuts = true;
        }
    }

    #region IMenuItemsProvider<DM_DepictionCellContext> Members

    public DM_DepictionCellContext Context { get; set; }
    public int Order => 20;

    public IEnumerable<object> MenuItems =>
        new List<object>
        {
            new MenuItem
            {
                // Uses a new ActionCommand rather than _qtCommand. "Ctrl+F3" here is display text
                // only, and the working key binding is the registration made in the constructor.
                Header = Lang.ResourceManager.Translate("MenuItem.QueryToolMatrix"),
                Command = new ActionCommand(OnQueryTool),
                InputGestureText = "Ctrl+F3",
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Query tool matrix")
            }
        };

    [Import]
    public IToolboxCommandInvokeService CommandInvokeService { get; set; }

    #endregion

    void OnQueryTool()
    {
        // Fire-and-forget: the dispatcher operation is queued and not awaited, and each call
        // builds a new InvokeQueryToolArgs.
        Application.Current.Dispatcher.InvokeAsync(() =>
            CommandInvokeService.Invoke(ToolboxConstants.IC_QueryToolEx, new InvokeQueryToolArgs()));
    }
}
