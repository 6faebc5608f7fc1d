/*
 * Turns column-major string data into one name/value list per row for display, and builds a
 * context menu with a single translated command. The constructor copies the inputs into lists and
 * pairs each row name with the first column name. It then takes each later column's value at that
 * row from data, shifted by one because data holds no row-name column. If data is empty, it
 * returns before the menu is built, so ContextMenu stays null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using RENDALOR.Localization;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels;

[Export(typeof(StatisticsViewModel))]
public class StatisticsViewModel : StateControl
{
    private ObservableCollection<NameValuePairList> _nameValuePairLists;
    private ContextMenu _contextMenu;

    public StatisticsViewModel(
        IEnumerable<IEnumerable<string>> data,
        IEnumerable<string> rows,
        IEnumerable<string> cols,
        Func<ICommand> calculateQ2Command
    )
    {
        NameValuePairLists = new ObservableCollection<NameValuePairList>();
        var rowNames = rows.ToList();
        var columnNames = cols.ToList();
        // Each inner sequence of data is one column, so cells are read as values[column][row].
        var values = data.Select(column => column.ToList()).ToList();
        if (!values.Any())
        {
            return;
        }

        try
        {
            for (var rowIndex = 0; rowIndex < rowNames.Count; rowIndex++)
            {
                var nameValuePairList = new NameValuePairList
                {
                    NameValuePairs = { new NameValuePair(columnNames[0], rowNames[rowIndex]) }
                };
                // Example: cols Name,A,B with rows r1,r2 and data [[a1,a2],[b1,b2]] give r1 the
                // pairs (Name,r1),(A,a1),(B,b1).
                for (var columnIndex = 1; columnIndex < columnNames.Count; columnIndex++)
                {
                    nameValuePairList.NameValuePairs.Add(
                        new NameValuePair(columnNames[columnIndex], values[columnIndex - 1][rowIndex])
                    );
                }
                NameValuePairLists.Add(nameValuePairList);
            }
        }
        catch (Exception)
        {
        }

        ContextMenu = GetContextMenu(calculateQ2Command);
    }

    public ObservableCollection<NameValuePairList> NameValuePairLists
    {
        get { return _nameValuePairLists; }
        set { _nameValuePairLists = value; }
    }

    public ContextMenu ContextMenu
    {
        get { return _contextMenu; }
        set { _contextMenu = value; }
    }

    private ContextMenu GetContextMenu(Func<ICommand> calculateQ2Command)
    {
        var contextMenu = new ContextMenu();
        var items = contextMenu.Items;
        var menuItem = new MenuItem();
        menuItem.Header = Lang.ResourceManager.Translate(
            "MenuItem.CalculateQ2"
        );
        // The command factory is called once here, so the menu keeps that single command instance.
        menuItem.Command = calculateQ2Command();
        items.Add(menuItem);
        return contextMenu;
    }
}
