// Stands in for the Toolbox server: searches of the store's chemicals that put those found into a list of the document.
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.ChemicalList;
using Toolbox.General.Server;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private SessionSearchResult Answer(SessionCasSearchParameters parameters)
        {
            var found = Store.Chemicals.Where(c => c.Cas == parameters.Cas);
            return SearchResult(parameters.DocumentId, $"CAS {(CasNumber)parameters.Cas}", ChemListType.SearchByCas, found);
        }

        private SessionSearchResult Answer(SessionNameSearchParameters parameters)
        {
            var found = Store.Chemicals.Where(c => c.Names.Any(n => NameMatches(n, parameters.Name, parameters.Options)));
            return SearchResult(parameters.DocumentId, $"Name {parameters.Name}", ChemListType.SearchByName, found);
        }

        private static bool NameMatches(string name, string searched, SearchNameOptions options) => options switch
        {
            SearchNameOptions.StartWith => name.StartsWith(searched, StringComparison.OrdinalIgnoreCase),
            SearchNameOptions.Contains => name.Contains(searched, StringComparison.OrdinalIgnoreCase),
            _ => string.Equals(name, searched, StringComparison.OrdinalIgnoreCase)
        };

        /// <summary>
        /// Puts the chemicals found into a new list of the document; when none is found, the message says so and no list is made.
        /// </summary>
        private SessionSearchResult SearchResult(int documentId, string caption, ChemListType listType, IEnumerable<StoreChemical> found)
        {
            if (!_documents.TryGetValue(documentId, out var document))
            {
                return Failed(new SessionSearchResult(), $"There is no document {documentId}.");
            }

            var chemicals = found.Select(c => new ChemicalRef(c.Id)).ToList();
            if (chemicals.Count == 0)
            {
                return new SessionSearchResult { ChemicalList = chemicals, Message = $"{caption}: no chemical found in {Store.Database}." };
            }

            var list = AddList(document, document.Root.Id, caption, listType, chemicals);
            return new SessionSearchResult { ResultListId = list.Id, ChemicalList = chemicals, Message = $"{caption}: {chemicals.Count} chemical(s) found." };
        }
    }
}
