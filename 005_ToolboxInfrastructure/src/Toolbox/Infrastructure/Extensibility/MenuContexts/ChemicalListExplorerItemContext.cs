/*
 * Exposes a menu action's view of a chemical list explorer through caller-supplied delegates, and
 * turns that view into SMILES strings. When GetChemicalList returns a list, SMILES come from that
 * list's Smiles lookup; otherwise they come from GetSmilesList. Both public methods return an
 * empty list rather than null. The delegates must be assigned before use, because invoking an
 * unset one throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Extensibility.MenuContexts
{
    public class ChemicalListExplorerItemContext
    {
        public Func<IChemicalList> GetChemicalList { get; set; }
        public Func<IList<string>> GetSmilesList { get; set; }
        
        public Func<IEnumerable<ChemicalRef>> GetSelectedChemicals { get; set; }
        public Func<CancellationTokenSource> BeginWork { get; set; }
        public Action FinishWork { get; set; }
        public Window Dialog { get; set; }

        /// <summary>
        /// With a list present, an empty selection gives an empty result and does not fall back to
        /// GetSmilesList.
        /// </summary>
        public IList<string> GetSelectedSmiles()
        {
            IList<string> result = new List<string>();

            var chemicalList = GetChemicalList();

            if (chemicalList != null)
            {
                // GetSelectedChemicals must return a non-null sequence here, because Any is called
                // on it.
                var selected = GetSelectedChemicals();

                if (selected.Any())
                {
                    // The order is preserved: three selected refs yield three SMILES strings in
                    // the same order.
                    result = selected.Select(x=>chemicalList.Smiles(x)).ToList();
                }
            }
            else
            {
                result = GetSmilesList();
            }

            // Only the GetSmilesList branch can produce null, and this turns that into an empty
            // list.
            return result ?? (new List<string>());
        }

        public IList<string> GetAllSmiles()
        {
            var chemicalList = GetChemicalList();

            if (chemicalList != null)
            {
                // Enumerates every chemical in the list, not just the selection.
                return chemicalList.Select(c=>chemicalList.Smiles(c)).ToList();
            }

            var smiles = GetSmilesList();

            if (smiles != null)
            {
                // Returns the delegate's own list instance, not a copy.
                return smiles;
            }

            return new List<string>();
        }
    }

    /// <summary>
    /// Adds nothing to the base, so main-menu actions get identical behaviour.
    /// </summary>
    public class ChemicalListExplorerMainMenuContext : ChemicalListExplorerItemContext
    {
    }
}
