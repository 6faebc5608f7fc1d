/*
 * Adds a "Focus" menu item that moves the document tree's selection from a list to one of its
 * child lists. The child chosen is the one whose target chemical has the same Id as the chemical
 * in the clicked depiction cell. The command is enabled only for list types that contain component
 * lists.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.General.ChemicalList;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.Menus.DataMatrixMenus;

[Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
[PartCreationPolicy(CreationPolicy.NonShared)]
// ReSharper disable once InconsistentNaming
public class MP_DM_Depict_FocusMixtureComponent : IMenuItemsProvider<DM_DepictionCellContext>
{

    #region IMenuItemsProvider<DM_DepictionCellContext> Members
    public DM_DepictionCellContext Context { get; set; }
    public int Order => 20;

    [Import]
    public IDocumentTree DocumentTree { get; set; }

    /// <summary>
    /// Matches by Id, not by reference, and takes the first child list whose target has that Id. If
    /// no child matches, the selection stays unchanged.
    /// </summary>
    void OnFocusSelectedChem()
    {
        var matchId = Context.Chemical!.Id;

        var next = Context.List!.ChildLists.FirstOrDefault(x => x.TargetChemical is not null && x.TargetChemical.Id == matchId);

        if (next is not null)
        {
            DocumentTree.SelectedChemicalList = next;
        }
    }

    /// <summary>
    /// Depends only on the list type, not on whether a matching child list exists, so an enabled
    /// Focus item can still do nothing.
    /// </summary>
    bool CanExecuteFocus()
    {
        return ChemListTypeHelper.ListContainsComponentsLists(Context.List!.ListType);
    }

    public IEnumerable<object> MenuItems =>
        new List<object>
        {
            new MenuItem
            {
                Header = Lang.ResourceManager.Translate("MenuItem.Focus"),
                Command = new ActionCommand(OnFocusSelectedChem, CanExecuteFocus),
                Icon = MenuItemsIconProvider.GetMenuItemIcon("Focus")
            }
        };
    #endregion
}
