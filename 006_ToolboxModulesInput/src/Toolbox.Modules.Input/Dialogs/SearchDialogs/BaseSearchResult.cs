/*
 * Carries a search dialog's result: the chemical list that was shown and the indexes of the
 * entries chosen in it. Both are set once in the constructor. The index list is kept by reference,
 * so later changes to the caller's list show up here.
 */
using System.Collections.Generic;
using Toolbox.Client.Declarations;
using Toolbox.UI.WPF.Controls;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    public class BaseSearchResult
    {
        private IChemicalList _ChemList;

        public IChemicalList ChemList
        {
            get { return _ChemList; }
            private set { _ChemList = value; }
        }

        private List<int> _SelectedIndexes;

        public List<int> SelectedIndexes
        {
            get { return _SelectedIndexes; }
            private set { _SelectedIndexes = value; }
        }

        public BaseSearchResult(IChemicalList list, List<int> indexes)
        {
            ChemList = list;
            SelectedIndexes = indexes;
        }
    }
}
