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
    /// What the chemical list explorer is opened for
    /// </summary>
    public enum ExplorerOptions
    {
        /// <summary>
        /// Shows the chemicals; OK closes
        /// </summary>
        OnlyForDisplay,

        /// <summary>
        /// Shows the chemicals; OK prints them
        /// </summary>
        Print
    }

    /// <summary>
    /// Shows the chemicals of a list (CAS number, names, SMILES), one a row
    /// </summary>
    public class ChemicalListExplorerDialog : Window
    {
        private readonly Button _ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };

        public ChemicalListExplorerDialog(IChemicalList list, ExplorerOptions options)
        {
            List = list;
            Options = options;
            Title = list.Caption;
            Width = 700;
            Height = 450;

            var rows = Enumerable.Range(0, list.Count).Select(list.Chemical)
                .Select(c => new { Cas = c.Cas.ToString(), Names = string.Join("; ", c.Names), Smiles = c.RSmiles }).ToList();
            var view = new GridView();
            view.Columns.Add(new GridViewColumn { Header = "CAS", DisplayMemberBinding = new System.Windows.Data.Binding("Cas") });
            view.Columns.Add(new GridViewColumn { Header = "Names", DisplayMemberBinding = new System.Windows.Data.Binding("Names") });
            view.Columns.Add(new GridViewColumn { Header = "SMILES", DisplayMemberBinding = new System.Windows.Data.Binding("Smiles") });
            var chemicals = new ListView { View = view, ItemsSource = rows, Margin = new Thickness(8) };

            _ok.Click += (s, e) => DialogResult = true;
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(4), Visibility = options == ExplorerOptions.OnlyForDisplay ? Visibility.Collapsed : Visibility.Visible };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { _ok, cancel } };
            DockPanel.SetDock(buttons, Dock.Bottom);
            Content = new DockPanel { Children = { buttons, chemicals } };
        }

        public IChemicalList List { get; }

        public ExplorerOptions Options { get; }

        public string OkButtonCaption
        {
            get => _ok.Content as string;
            set => _ok.Content = value;
        }

        /// <summary>
        /// The command that finishes the job the dialog was opened for, named <paramref name="caption"/>: printing the list; null when there is none
        /// </summary>
        public ICommand FinCommand(string caption, Window owner)
        {
            if (Options != ExplorerOptions.Print)
                return null;
            return new ActionCommand(() =>
            {
                var printDialog = new PrintDialog();
                if (printDialog.ShowDialog() != true)
                    return;
                var document = new FlowDocument(new Paragraph(new Run(List.Caption)) { FontWeight = FontWeights.Bold });
                for (var i = 0; i < List.Count; i++)
                {
                    var chemical = List.Chemical(i);
                    document.Blocks.Add(new Paragraph(new Run($"{i + 1}\t{chemical.Cas}\t{string.Join("; ", chemical.Names)}\t{chemical.RSmiles}")));
                }
                printDialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, caption);
            });
        }
    }
}
