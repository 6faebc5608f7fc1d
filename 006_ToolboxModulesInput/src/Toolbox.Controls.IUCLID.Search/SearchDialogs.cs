/*
 * Builds the database search dialogs as windows made in code. A shared base lists the databases as
 * check boxes in a stacked panel and lets derived dialogs insert labelled text boxes above that
 * list. The simple dialog copies its four boxes into a SimpleSearchModel. The advanced dialog
 * rebuilds the Substance of a SubstanceAndDataQuery from its boxes. Both copy the boxes to their
 * model when the window closes with a true DialogResult; the advanced dialog also does so before
 * raising SaveQuery, and it refills its boxes after LoadQuery only when the handler has put a
 * different object into SearchModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Tools.IDNumbers;
using RENDALOR.UI.WPF.Tools.Dialogs;
using Toolbox.Controls.IUCLID.Search.Declarations;

namespace Toolbox.Controls.IUCLID.Search.Declarations
{
    /// <summary>
    /// A dialog defining an IUCLID search: the databases chosen and the search.
    /// </summary>
    public interface ISubstanceCompositionSearchDialog
    {
        List<string> SelectedDatabases { get; }

        SubstanceAndDataQuery SearchModel { get; set; }
    }

    /// <summary>
    /// The advanced IUCLID search dialog, whose databases can be set from a loaded query.
    /// </summary>
    public interface IAdvancedSubstanceCompositionSearchDialog : ISubstanceCompositionSearchDialog
    {
        void SetDbsInUse(IEnumerable<string> databases);
    }
}

namespace Toolbox.Controls.IUCLID.Search
{
    /// <summary>
    /// Shows the databases to choose from, checked when in <paramref name="checkedDatabases"/> (all when null).
    /// </summary>
    public abstract class IUCLIDSearchDialogBase : OkCancelDialog, ISubstanceCompositionSearchDialog
    {
        /// <summary>
        /// Each check box's Content is a database name; SelectedDatabases and SetDbsInUse cast it
        /// back to string.
        /// </summary>
        private readonly ListBox _databases = new ListBox { MinHeight = 80 };

        protected IUCLIDSearchDialogBase(IEnumerable<string> databases, ICollection<string> checkedDatabases)
        {
            RequestConfirmOnExit = false;
            foreach (var database in databases)
            {
                // A box is checked when no selection is passed, when the selection is empty, or
                // when it names the database. With databases A and B, the selection {B} checks
                // only B, and an empty selection checks both.
                _databases.Items.Add(new CheckBox { Content = database, IsChecked = checkedDatabases == null || checkedDatabases.Count == 0 || checkedDatabases.Contains(database) });
            }

            Panel.Children.Add(new Label { Content = "Databases" });
            Panel.Children.Add(_databases);
            Content = Panel;
        }

        protected StackPanel Panel { get; } = new StackPanel { MinWidth = 420 };

        /// <summary>
        /// This is recomputed from the check boxes on each read, in list order, so it follows the
        /// user's current ticks.
        /// </summary>
        public List<string> SelectedDatabases => _databases.Items.OfType<CheckBox>().Where(c => c.IsChecked == true).Select(c => (string)c.Content).ToList();

        public SubstanceAndDataQuery SearchModel { get; set; } = new SubstanceAndDataQuery();

        public void SetDbsInUse(IEnumerable<string> databases)
        {
            // Every box not named here is unchecked, so an empty sequence clears all ticks.
            var used = databases.ToHashSet();
            foreach (var box in _databases.Items.OfType<CheckBox>())
            {
                box.IsChecked = used.Contains((string)box.Content);
            }
        }

        protected TextBox AddField(string label, string text = null)
        {
            var box = new TextBox { Text = text };
            // Inserting at Count - 2 keeps the last two children below the fields. With the
            // database label and list present, the first call puts its label at 0 and its box at
            // 1, and the next call uses 2 and 3. Anything appended after the list shifts this
            // point, so fields must be added before the advanced dialog's buttons.
            Panel.Children.Insert(Panel.Children.Count - 2, new Label { Content = label });
            Panel.Children.Insert(Panel.Children.Count - 2, box);
            return box;
        }
    }
}

namespace Toolbox.Controls.IUCLID.Search.Simple
{
    /// <summary>
    /// The simple IUCLID search: a CAS number, EC number, name or structure.
    /// </summary>
    public class SimpleSearchDialog : IUCLIDSearchDialogBase
    {
        private readonly TextBox _cas;
        private readonly TextBox _ec;
        private readonly TextBox _name;
        private readonly TextBox _structure;

        public SimpleSearchDialog(SimpleSearchModel model, List<string> databases)
            : base(databases, null)
        {
            Title = "IUCLID simple search";
            SimpleSearchModel = model;
            _cas = AddField("CAS number", model.CAS);
            _ec = AddField("EC number", model.ECNumber);
            _name = AddField("Chemical name", model.ChemicalName);
            _structure = AddField("Structure (SMILES)", model.StructureQuery);
            // A cancelled or otherwise closed dialog leaves the model untouched.
            Closing += (s, e) => { if (DialogResult == true) { Apply(); } };
        }

        public SimpleSearchModel SimpleSearchModel { get; }

        /// <summary>
        /// Gets a value indicating whether an identifier was given.
        /// </summary>
        public bool IsDefined { get; private set; }

        private void Apply()
        {
            var model = SimpleSearchModel;
            model.CAS = _cas.Text;
            model.ECNumber = _ec.Text;
            model.ChemicalName = _name.Text;
            model.StructureQuery = _structure.Text;
            // When several boxes are filled, the array order decides which one sets SearchType:
            // CAS, then EC, then name, then structure.
            var searches = new (SimpleSearchType Type, string Text)[]
                { (SimpleSearchType.CASNumber, _cas.Text), (SimpleSearchType.EC, _ec.Text), (SimpleSearchType.ChemicalName, _name.Text), (SimpleSearchType.Structure, _structure.Text) };
            // If every box is blank, the default tuple comes back, with a null Text and Type
            // CASNumber, so IsDefined is false. If only the name is typed, SearchType is
            // ChemicalName.
            var given = searches.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s.Text));
            IsDefined = given.Text != null;
            model.SearchType = given.Type;
        }
    }
}

namespace Toolbox.Controls.IUCLID.Search.Advanced
{
    /// <summary>
    /// The advanced IUCLID search: the substance described by several identifiers; a search can be saved and loaded.
    /// </summary>
    public class AdvancedSearchDialog : IUCLIDSearchDialogBase, IAdvancedSubstanceCompositionSearchDialog
    {
        private readonly TextBox _cas;
        private readonly TextBox _names;
        private readonly TextBox _smiles;
        private readonly CheckBox _fragment = new CheckBox { Content = "Substructure" };

        public AdvancedSearchDialog(SubstanceAndDataQuery query, List<string> databases, HashSet<string> databasesInUse)
            : base(databases, databasesInUse)
        {
            Title = "IUCLID advanced search";
            SearchModel = query;
            var substance = query.StruturalSearch;
            // A Cas of 0 or less counts as none and is shown as an empty box.
            _cas = AddField("CAS number", substance.Cas > 0 ? ((CasNumber)substance.Cas).ToString() : "");
            _names = AddField("Names (one a line)", string.Join(Environment.NewLine, substance.Names));
            _names.AcceptsReturn = true;
            _smiles = AddField("Structure (SMILES)", substance.Smiles);
            _fragment.IsChecked = substance.IsFragment;
            // This is inserted like a field, so the check box sits between the SMILES box and the
            // database list.
            Panel.Children.Insert(Panel.Children.Count - 2, _fragment);

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            var load = new Button { Content = "Load...", Margin = new Thickness(2) };
            load.Click += (s, e) =>
            {
                // The handler receives this dialog and may assign SearchModel. The boxes are
                // refilled only when it assigns a different object; with no handler, or one that
                // edits the current model in place, they keep their text.
                var before = SearchModel;
                LoadQuery?.Invoke(this);
                if (SearchModel == before)
                {
                    return;
                }

                var loaded = SearchModel.StruturalSearch;
                _cas.Text = loaded.Cas > 0 ? ((CasNumber)loaded.Cas).ToString() : "";
                _names.Text = string.Join(Environment.NewLine, loaded.Names);
                _smiles.Text = loaded.Smiles;
                _fragment.IsChecked = loaded.IsFragment;
            };
            var save = new Button { Content = "Save...", Margin = new Thickness(2) };
            // Apply runs first so the saved query matches the boxes even though the dialog is not
            // confirmed.
            save.Click += (s, e) => { Apply(); SaveQuery?.Invoke(SearchModel, SelectedDatabases); };
            buttons.Children.Add(load);
            buttons.Children.Add(save);
            Panel.Children.Add(buttons);
            Closing += (s, e) =>
            {
                // A blank CAS box is allowed and stored as 0. Non-blank text that CasNumber cannot
                // parse keeps the window open with a warning, so Apply is not reached.
                if (DialogResult == true && !string.IsNullOrWhiteSpace(_cas.Text) && !CasNumber.TryParse(_cas.Text, out _))
                {
                    MessageBox.Show(this, "The CAS number is not valid.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Cancel = true;
                    return;
                }

                if (DialogResult == true) { Apply(); }
            };
        }

        /// <summary>The user asks to load a saved search into the dialog.</summary>
        public event Action<ISubstanceCompositionSearchDialog> LoadQuery;

        /// <summary>The user asks to save the search and its databases.</summary>
        public event Action<SubstanceAndDataQuery, IEnumerable<string>> SaveQuery;

        private void Apply()
        {
            // This replaces the whole Substance. Splitting on line feeds and trimming also removes
            // carriage returns, so "a\r\n\r\nb" gives the names a and b.
            SearchModel.StruturalSearch = new Substance
            {
                Cas = CasNumber.TryParse(_cas.Text, out var cas) ? cas : 0,
                Names = (_names.Text ?? "").Split('\n').Select(n => n.Trim()).Where(n => n.Length > 0).ToList(),
                Smiles = _smiles.Text?.Trim(),
                IsFragment = _fragment.IsChecked == true
            };
        }
    }
}
