using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.ChemicalListView
{
    /// <summary>
    /// Shows the chemicals of a search result with a check box each, and their index, CAS number, name and SMILES.
    /// </summary>
    public class ChemicalListView : ListView
    {
        /// <summary>
        /// The list whose chemicals are shown.
        /// </summary>
        public IChemicalList _searchResultChemicalList;

        public ChemicalListView()
        {
            var view = new GridView();
            var check = new DataTemplate();
            var box = new FrameworkElementFactory(typeof(CheckBox));
            box.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(CheckableListViewItem.IsChecked)) { Mode = BindingMode.TwoWay });
            box.SetBinding(IsEnabledProperty, new Binding(nameof(CheckableListViewItem.IsCheckable)));
            check.VisualTree = box;
            view.Columns.Add(new GridViewColumn { CellTemplate = check });
            view.Columns.Add(new GridViewColumn { Header = "#", DisplayMemberBinding = new Binding(nameof(CheckableListViewItem.DisplayIndex)) });
            view.Columns.Add(new GridViewColumn { Header = "CAS", DisplayMemberBinding = new Binding(nameof(CheckableListViewItem.CasText)) });
            view.Columns.Add(new GridViewColumn { Header = "Name", DisplayMemberBinding = new Binding(nameof(CheckableListViewItem.Name)) });
            view.Columns.Add(new GridViewColumn { Header = "SMILES", DisplayMemberBinding = new Binding(nameof(CheckableListViewItem.Smiles)) });
            View = view;
            MinHeight = 120;
        }

        /// <summary>
        /// The number of checked items changed.
        /// </summary>
        public event EventHandler TotalSelectedItemsCountChanged;

        public int TotalSelectedItemsCount => Items.OfType<IChemicalListViewItem>().Count(i => i.IsCheckable && i.IsChecked);

        /// <summary>
        /// Empties the view before new items come.
        /// </summary>
        public void BeginItemsUpdate()
        {
            Items.Clear();
        }

        /// <summary>
        /// Shows the items added since <see cref="BeginItemsUpdate"/>.
        /// </summary>
        public void EndItemsUpdate()
        {
            Items.Refresh();
            NotifySelectedItemsCountChanged();
        }

        public void NotifySelectedItemsCountChanged()
        {
            foreach (var item in Items.OfType<CheckableListViewItem>())
            {
                item.CheckedChanged -= OnItemCheckedChanged;
                item.CheckedChanged += OnItemCheckedChanged;
            }
            TotalSelectedItemsCountChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnItemCheckedChanged(object sender, EventArgs e) => TotalSelectedItemsCountChanged?.Invoke(this, EventArgs.Empty);
    }
}
