using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using RENDALOR.UI.WPF.Tools.Commands;

namespace Toolbox.UI.WPF.Dialogs.ChemicalListExplorer
{
    /// <summary>
    /// Shows a list of chemicals (their SMILES) from which the user picks some
    /// </summary>
    public partial class ChemicalListExplorerDialog : Window
    {
        public ChemicalListExplorerDialog(IEnumerable<string> chemicals, ExplorerOptions options)
        {
            Chemicals = chemicals.ToList();
            Options = options;
            OkCommand = new ActionCommand(() => DialogResult = true, () => ChemicalsList.SelectedItems.Count > 0);
            InitializeComponent();
            ChemicalsList.SelectionChanged += (s, e) => ((ActionCommand)OkCommand).CheckCanExecute();
            DataContext = this;
            if (Chemicals.Count > 0)
                ChemicalsList.SelectedIndex = 0;
        }

        public IReadOnlyList<string> Chemicals { get; }

        public ExplorerOptions Options { get; }

        public ICommand OkCommand { get; }

        /// <summary>
        /// The positions in the list of the chemicals picked, in the list's order
        /// </summary>
        public IReadOnlyList<int> SelectedIndices =>
            ChemicalsList.SelectedItems.Cast<string>().Select(c => ChemicalsList.Items.IndexOf(c)).OrderBy(i => i).ToList();
    }
}
