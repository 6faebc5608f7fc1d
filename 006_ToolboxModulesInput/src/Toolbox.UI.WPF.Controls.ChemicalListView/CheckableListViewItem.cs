using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.UI.WPF.Controls.Common;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.ChemicalListView
{
    /// <summary>
    /// An item of a chemical list view.
    /// </summary>
    public interface IChemicalListViewItem
    {
        bool IsCheckable { get; }

        bool IsChecked { get; set; }

        /// <summary>Gets the position of the chemical in its list, from 1.</summary>
        int ItemIndex { get; }
    }

    /// <summary>
    /// A chemical of a chemical list view with a check box; its identities are asked for when shown (<see cref="GetValueOnDemand"/>).
    /// </summary>
    public class CheckableListViewItem : IChemicalListViewItem, INotifyPropertyChanged
    {
        private readonly Dictionary<SubstanceIdType, string> _values = new Dictionary<SubstanceIdType, string>();
        private bool _isChecked;

        /// <param name="itemIndex">Position of the chemical in its list, from 1.</param>
        /// <param name="chemical">The chemical.</param>
        /// <param name="level">Depth of the item (0: a chemical of the list).</param>
        /// <param name="group">Group the item is shown in, empty for none.</param>
        /// <param name="comments">Comments shown with the item.</param>
        public CheckableListViewItem(int itemIndex, IChemical chemical, int level, string group, string comments)
        {
            ItemIndex = itemIndex;
            DisplayIndex = itemIndex;
            Chemical = chemical;
            Level = level;
            Group = group;
            Comments = comments;
            IsCheckable = level == 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The check state changed.
        /// </summary>
        public event EventHandler CheckedChanged;

        public IChemical Chemical { get; }

        public int ItemIndex { get; }

        public int DisplayIndex { get; set; }

        public int Level { get; }

        public string Group { get; }

        public bool IsCheckable { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets or sets how the chemical was found.</summary>
        public ChemicalStatus Status { get; set; }

        /// <summary>Gets or sets the function that gives an identity of the chemical.</summary>
        public Func<IChemical, SubstanceIdType, string> GetValueOnDemand { get; set; }

        /// <summary>Gets the headers shown above the item (groups of found and entered chemicals).</summary>
        public List<string> GroupHeaders { get; } = new List<string>();

        /// <summary>Gets the CAS number, digits only (0: none).</summary>
        public long CAS => long.TryParse(new string((CasText ?? "").Where(char.IsDigit).ToArray()), out var cas) ? cas : 0;

        public string CasText => Value(SubstanceIdType.Cas);

        public string Name => Value(SubstanceIdType.Chemname);

        public string Smiles => Value(SubstanceIdType.Smiles);

        public string QsCasSmilesRelation => Value(SubstanceIdType.QaPairCasSmilesAssoc);

        public string Substance => Value(SubstanceIdType.IuclidSubstanceType);

        public string Composition => Value(SubstanceIdType.IuclidSubstanceUid);

        public string Sources => Value(SubstanceIdType.KnownSources);

        public string Comments { get; }

        private string Value(SubstanceIdType type)
        {
            if (!_values.TryGetValue(type, out var value))
            {
                _values[type] = value = GetValueOnDemand?.Invoke(Chemical, type) ?? string.Empty;
            }

            return value;
        }
    }
}
