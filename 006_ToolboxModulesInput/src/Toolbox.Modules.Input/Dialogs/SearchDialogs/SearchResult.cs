/*
 * Extends the base result with what was searched for: a CAS number, a name and the name matching
 * option. Unlike the list and indexes, these have public setters, so they are filled in after
 * construction.
 */
using System.Collections.Generic;
using Toolbox.Client.Declarations;
using Toolbox.General.Server;
using Toolbox.UI.WPF.Controls;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    public class SearchResult : BaseSearchResult
    {
        private long _searchedCas;
        public long SearchedCas
        {
            get { return this._searchedCas; }
            set { this._searchedCas = value; }
        }

        private string _searchedName;
        public string SearchedName
        {
            get { return this._searchedName; }
            set { this._searchedName = value; }
        }

        private SearchNameOptions _searchByNameOption;
        public SearchNameOptions SearchByNameOption
        {
            get { return this._searchByNameOption; }
            set { this._searchByNameOption = value; }
        }

        /// <summary>
        /// Until the setters are called, the CAS number stays 0, the name stays null and the option
        /// keeps its enum default.
        /// </summary>
        public SearchResult(IChemicalList list, List<int> indexes)
            : base(list, indexes)
        {
        }
    }
}
