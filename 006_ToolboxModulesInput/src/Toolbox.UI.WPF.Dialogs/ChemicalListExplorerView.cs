using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;
using Toolbox.UI.WPF.Controls.ChemicalListView;

namespace Toolbox.UI.WPF.Dialogs.ChemicalListExplorer
{
    /// <summary>
    /// The chemicals of a list to choose from, with the status each was found with.
    /// </summary>
    public class ChemicalListExplorerViewModel
    {
        public ChemicalListExplorerViewModel(IDocument document, IChemicalList list, IReadOnlyList<ChemicalStatus> chemStatuses)
        {
            Document = document;
            List = list;
            ChemStatuses = chemStatuses;
        }

        public IDocument Document { get; }

        public IChemicalList List { get; }

        public IReadOnlyList<ChemicalStatus> ChemStatuses { get; }

        /// <summary>Gets or sets a value indicating whether to check all chemicals at first.</summary>
        public bool IsAutoSelected { get; set; }

        /// <summary>Gets or sets a value indicating whether to check at first only the chemicals having an IUCLID id.</summary>
        public bool IsAutoSelectedHasIUCLIDIdOnly { get; set; }

        /// <summary>Gets or sets the positions of the chemicals checked.</summary>
        public List<int> SelectedIndexes { get; set; } = new List<int>();
    }

    /// <summary>
    /// Lets the user choose chemicals of a list.
    /// </summary>
    public class ChemicalListExplorerView : OkCancelDialog
    {
        private readonly ChemicalListView _view = new ChemicalListView { MinWidth = 600, MinHeight = 300 };

        public ChemicalListExplorerView()
        {
            RequestConfirmOnExit = false;
            Content = _view;
            DataContextChanged += (s, e) => Load(e.NewValue as ChemicalListExplorerViewModel);
            Closing += (s, e) =>
            {
                if (DataContext is ChemicalListExplorerViewModel model)
                {
                    model.SelectedIndexes = _view.Items.OfType<IChemicalListViewItem>().Where(i => i.IsCheckable && i.IsChecked).Select(i => i.ItemIndex - 1).ToList();
                }
            };
        }

        /// <summary>
        /// Gets or sets how the list view shares the window with native controls (1: above them).
        /// </summary>
        public int PreferedChemicalListViewAirspaceMode { get; set; }

        private void Load(ChemicalListExplorerViewModel model)
        {
            if (model?.List == null)
            {
                return;
            }

            _view._searchResultChemicalList = model.List;
            SearchByDialogBaseViewModel.LoadChemicalList(model.List, _view.Items, Dispatcher, ServiceLocator.Current.GetInstance<IToolboxClientService>(),
                null, model.ChemStatuses, model.IsAutoSelected);
            _view.NotifySelectedItemsCountChanged();
        }
    }
}
