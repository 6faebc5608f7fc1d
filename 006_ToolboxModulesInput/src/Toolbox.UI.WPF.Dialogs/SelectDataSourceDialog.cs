using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Toolbox.General.Objects;
using Toolbox.General.Substance.QA;
using Toolbox.Infrastructure.Services;

namespace Toolbox.UI.WPF.Dialogs.SelectDataSource
{
    /// <summary>
    /// Lets the user choose one data source (database, inventory, metabolite database) of those given.
    /// </summary>
    public class SelectDataSourceDialog : OkCancelDialog
    {
        private readonly ListBox _sources = new ListBox { MinWidth = 320, MinHeight = 160, DisplayMemberPath = nameof(ToolboxObjectInfo.Caption) };
        private readonly ContextMenu _menu = new ContextMenu();
        private bool _deleteOption = true;

        public SelectDataSourceDialog(SubstanceSourceType sourceType)
        {
            SourceType = sourceType;
            RequestConfirmOnExit = false;
            _sources.ContextMenu = _menu;
            _sources.ContextMenuOpening += OnContextMenuOpening;
            _sources.MouseDoubleClick += (s, e) => { if (SelectedDataSource != null) { DialogResult = true; } };
            Content = _sources;
        }

        public SubstanceSourceType SourceType { get; }

        public IReadOnlyList<DatabaseToolboxObjectInfo> DataSources
        {
            get => (IReadOnlyList<DatabaseToolboxObjectInfo>)_sources.ItemsSource;
            set
            {
                _sources.ItemsSource = value;
                _sources.SelectedIndex = value != null && value.Count > 0 ? 0 : -1;
            }
        }

        public DatabaseToolboxObjectInfo SelectedDataSource => _sources.SelectedItem as DatabaseToolboxObjectInfo;

        /// <summary>
        /// Gets the part of the source chosen (none: the whole source).
        /// </summary>
        public string SelectedSubSource => null;

        /// <summary>
        /// The sources cannot be deleted from this dialog.
        /// </summary>
        public void RemoveDeleteOptionFromContextMenu()
        {
            _deleteOption = false;
        }

        /// <summary>
        /// The menu of the selected source: the delete option (unless removed) and the items the parts give for a toolbox object.
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            _menu.Items.Clear();
            if (_deleteOption)
            {
                _menu.Items.Add(new MenuItem { Header = "Delete", IsEnabled = false });
            }

            if (SelectedDataSource is IToolboxObjectInfo source)
            {
                foreach (var item in ServiceLocator.Current.GetInstance<IToolboxMenuService>().GetContextMenuItems(source))
                {
                    _menu.Items.Add(item);
                }
            }

            e.Handled = _menu.Items.Count == 0;
        }
    }
}
