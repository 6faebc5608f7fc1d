/*
 * Supplies a "Delete" menu item for a data-matrix depiction cell. Deletion works by copying: the
 * item creates a new sub-list of the current list that holds every chemical except the clicked
 * one, and the original list is left as it is. CanDelete gates the command, and BuildIndices
 * produces the kept positions.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.General.ChemicalList;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.Menus.DataMatrixMenus;

[Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
[PartCreationPolicy(CreationPolicy.NonShared)]
// ReSharper disable once InconsistentNaming
public class MP_DM_Depict_Delete : IMenuItemsProvider<DM_DepictionCellContext>
{

    #region IMenuItemsProvider<DM_DepictionCellContext> Members

    public DM_DepictionCellContext Context { get; set; }

    [Import]
    public IToolboxClientService ClientService { get; set; }

    public int Order => 17;

    public IEnumerable<object> MenuItems
    {
        get
        {
            return new[]
            {

                new MenuItem
                {
                    Header =
                        Lang.ResourceManager.Translate("MenuItem.Delete"),
                    Command = new ActionCommand(OnDeleteChemical, CanDelete)
                }
            };
        }
    }

    /// <summary>
    /// Enabled only with a context, a list type that allows deletion, a clicked chemical, and a
    /// chemical that is not the list's own target, so the target can never be removed this way.
    /// </summary>
    bool CanDelete()
    {
        var c = Context;
        return c is not null && ChemListTypeHelper.CanDeleteChemicals(c.List!.ListType) &&
            c.Chemical is not null && !Equals(c.Chemical, c.List.TargetChemical);
    }

    void OnDeleteChemical()
    {
        var c = Context;
        if (c.Chemical == null)
        {
            return;
        }

        var correspondingTargetChemical = c.List?.TargetChemical?.ChemRef;
        // The new list's caption comes from the localized "DeletedChemical" format applied to the
        // source list's caption.
        var deletedChemicalsListName = Lang.ResourceManager.Format("DeletedChemical", c.List!.Caption);

        var indices = BuildIndices(c.List!.Count, c.List.IndexOfChem(Context.Chemical!.ChemRef));

        // The source list is passed as both list arguments, and the same list type and target
        // reference are carried over, so the sub-list is derived from the list it came from.
        ClientService.Client.CreateSubListAsync(deletedChemicalsListName, c.List.ListType, null, c.List, c.List, indices, correspondingTargetChemical);
    }

    /// <summary>
    /// Lazily yields 0..count-1, skipping except: count 4 with except 2 gives 0, 1, 3. An except
    /// value outside that range skips nothing and yields every index.
    /// </summary>
    static IEnumerable<int> BuildIndices(int count, int except)
    {
        for (int i = 0; i < count; i++)
        {
            if (i != except)
            {
                yield return i;
            }
        }
    }
    #endregion
}
