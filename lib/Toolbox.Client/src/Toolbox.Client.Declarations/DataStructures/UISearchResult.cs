using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// What a search or selection dialog hands back to the client: the list the chemicals were found in,
    /// the chemicals of it that were chosen, and the caption of the list to make of them.
    /// </summary>
    public class UISearchResult
    {
        /// <summary>
        /// A result without chemicals: the dialog was accepted (<paramref name="success"/>) or cancelled.
        /// </summary>
        public UISearchResult(bool success)
        {
            Success = success;
            SelectedIndexes = new List<int>();
        }

        /// <summary>
        /// The chemicals chosen (<paramref name="selectedIndexes"/>) of the list found.
        /// </summary>
        public UISearchResult(string caption, IChemicalList chemList, List<int> selectedIndexes)
            : this(true)
        {
            Caption = caption;
            ChemList = chemList;
            SelectedIndexes = selectedIndexes ?? new List<int>();
        }

        /// <summary>
        /// A list loaded from a source; <paramref name="mustSelect"/> when the user still has to choose its chemicals.
        /// </summary>
        public UISearchResult(IChemicalList chemList, bool mustSelect)
            : this(chemList?.Caption, chemList, Enumerable.Range(0, chemList?.Count ?? 0).ToList())
        {
            MustSelect = mustSelect;
        }

        public bool Success { get; }

        public string Caption { get; set; }

        public IChemicalList ChemList { get; }

        public List<int> SelectedIndexes { get; }

        public bool MustSelect { get; }

        /// <summary>
        /// Gets or sets the name of the data source the list was loaded from.
        /// </summary>
        public string LoadedDataSourceName { get; set; }

        /// <summary>
        /// Gets or sets the name of the file the list was read from.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets the chemicals chosen.
        /// </summary>
        public IReadOnlyList<ChemicalRef> SelectedChemicals =>
            ChemList == null ? new List<ChemicalRef>() : SelectedIndexes.Select(i => ChemList.ElementAt(i)).ToList();
    }
}
