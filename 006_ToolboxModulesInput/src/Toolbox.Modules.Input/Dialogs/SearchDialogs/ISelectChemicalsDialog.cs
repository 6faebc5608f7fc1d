using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using Toolbox.Client.Declarations;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// Declares a search by dialog that allows to select a list of chemicals e.g.
    /// by loading a chemical list file and selecting chemicals from that list.
    /// </summary>
    public interface ISelectChemicalsDialog : ISearchByDialogBase
    {
        /// <summary>
        /// Loads the list into the dialog together with the given chemical statuses. autoSelected
        /// is passed through for the implementation to act on.
        /// </summary>
        void LoadList(IChemicalList list, 
            IReadOnlyList<ChemicalStatus> chemStatuses,
            bool autoSelected);
    }
}
