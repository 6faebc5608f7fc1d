using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Dialogs.ChemicalListExplorer
{
    /// <summary>
    /// Shows a list of chemicals, one a row, from which the user picks some, or which the user looks at or prints.
    /// </summary>
    public partial class ChemicalListExplorerDialog : Window
    {
        public ChemicalListExplorerDialog(IEnumerable<string> chemicals, ExplorerOptions options)
        {
            Chemicals = chemicals.ToList();
            Options = options;
            OkCommand = new ActionCommand(() => DialogResult = true, () => options != ExplorerOptions.AddThisAddBase || ChemicalsList.SelectedItems.Count > 0);
            InitializeComponent();
            ChemicalsList.SelectionChanged += (s, e) => ((ActionCommand)OkCommand).CheckCanExecute();
            DataContext = this;
            if (Chemicals.Count > 0)
            {
                ChemicalsList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shows the chemicals of <paramref name="list"/>: CAS number, names and SMILES.
        /// </summary>
        public ChemicalListExplorerDialog(IChemicalList list, ExplorerOptions options)
            : this(Enumerable.Range(0, list.Count).Select(list.Chemical).Select(c => $"{c.Cas}\t{string.Join("; ", c.Names)}\t{c.RSmiles}"), options)
        {
            List = list;
            Title = list.Caption;
        }

        public IReadOnlyList<string> Chemicals { get; }

        /// <summary>
        /// Gets the list shown, or null when the dialog shows chemicals given by their SMILES.
        /// </summary>
        public IChemicalList List { get; }

        public ExplorerOptions Options { get; }

        public ICommand OkCommand { get; }

        public string OkButtonCaption
        {
            get => OkButton.Content as string;
            set => OkButton.Content = value;
        }

        /// <summary>
        /// Gets the positions in the list of the chemicals picked, in the list's order.
        /// </summary>
        public IReadOnlyList<int> SelectedIndices =>
            ChemicalsList.SelectedItems.Cast<string>().Select(c => ChemicalsList.Items.IndexOf(c)).OrderBy(i => i).ToList();

        /// <summary>
        /// The command that finishes the action the dialog was opened for, named <paramref name="caption"/>: printing the chemicals; null when there is none.
        /// </summary>
        public ICommand FinCommand(string caption, Window owner)
        {
            if (Options != ExplorerOptions.Print)
            {
                return null;
            }

            return new ActionCommand(() =>
            {
                var printDialog = new PrintDialog();
                if (printDialog.ShowDialog() != true)
                {
                    return;
                }

                var document = new FlowDocument(new Paragraph(new Run(Title)) { FontWeight = FontWeights.Bold });
                foreach (var chemical in Chemicals)
                {
                    document.Blocks.Add(new Paragraph(new Run(chemical)));
                }

                printDialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, caption);
            });
        }
    }
}
