/*
 * Declares a two-tier selection model: display flags, item access and cloning, delegate properties
 * through which callers read and set the selection, and change events.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Decorators.Models;

namespace Toolbox.Infrastructure.TTSC
{
    public interface ITwoTierSelection
    {
      
        string Caption { get; }

        bool IsCheckable { get; set; }

        bool ShowButtonsPanel { get; set; }

        bool FirstTierCheckbox { get; set; }

        bool SecondTierCheckbox { get; set; }

        //choice or objects/options
        bool WorkWithExplicitOptions { get; }

        TwoTierSelectionExtendedItem SelectedItem { get; set; }

        /// <summary>
        /// Takes its item source as the getItems delegate and returns an item list paired with a
        /// model.
        /// </summary>
        Tuple<List<TwoTierSelectionExtendedItem>, ITwoTierSelection> CloneModel(
            Func<List<TwoTierSelectionExtendedItem>> getItems);

        List<TwoTierSelectionExtendedItem> GetItems();

        event EventHandler<CheckStateChangedEventArgs> CheckStateChanged;
        event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        Func<List<ITwoTierSelectionItem>> GetSelectedItems { get; set; }

        Func<List<ToolboxObjectInfo>> GetSelectedObjects { get; set; }


        Func<IEnumerable<string>, bool> SetSelectedItems { get; set; }

        Func<string, TwoTierSelectionExtendedItem> CreateGroupNodeDelegate { get; set; }

        void SelectItems(IEnumerable<string> encodedNames);

        MasterViewDecoratorState MasterViewState { get; set; }

        /// <summary>
        /// Exists because a C# event can only be invoked by its declaring type, so outside code
        /// needs this method to raise SelectedItemChanged.
        /// </summary>
        void RaiseSelectedItemChanged(TwoTierSelectionExtendedItem item);
    }
}
