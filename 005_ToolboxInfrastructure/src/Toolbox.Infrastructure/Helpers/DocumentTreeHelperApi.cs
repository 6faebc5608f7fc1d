using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Localization;
using Toolbox.Infrastructure.Properties;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Infrastructure.Services;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using CommonServiceLocator;
using Toolbox.General.ChemicalList;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Views;

namespace Toolbox.Infrastructure.Helpers
{
    /// <summary>
    /// Helper class to support some of the actions concerning document and list hierarchy
    /// </summary>
    public static class DocumentTreeHelperApi
    {
        /// <summary>
        /// Focuses the chem list.
        /// </summary>
        /// <param name="clientService"></param>
        /// <param name="documentTree"></param>
        /// <param name="listId">The list identifier.</param>
        public static void FocusChemList(IToolboxClientService clientService, IDocumentTree documentTree, ListId listId)
        {
            // ListId carries both the document id and the list id.
            FocusChemList(clientService, documentTree, listId.DocId, listId.Id);
        }

        /// <summary>
        /// Finds the chemical list with specified id.
        /// </summary>
        /// <param name="clientService"></param>
        /// <param name="docId">The document identifier.</param>
        /// <param name="listId">The list identifier.</param>
        /// <returns></returns>
        public static IChemicalList FindChemList(IToolboxClientService clientService, int docId, int listId)
        {
            // The document for docId must exist, because the result of FindDocument is used
            // without a null check.
            return clientService.Client.FindDocument(docId).FindListById(listId);
        }

        /// <summary>
        /// Focuses the chem list.
        /// </summary>
        /// <param name="clientService"></param>
        /// <param name="documentTree"></param>
        /// <param name="docId">The document identifier.</param>
        /// <param name="listId">The list identifier.</param>
        public static void FocusChemList(IToolboxClientService clientService, IDocumentTree documentTree, int docId, int listId)
        {
            var list = FindChemList(clientService, docId, listId);
            // Whatever FindListById returns is assigned as the tree selection, including null.
            documentTree.SelectedChemicalList = list;
        }

        /// <summary>
        /// Adds the list in new document.
        /// </summary>
        /// <param name="documentName">Name of the document.</param>
        /// <param name="listName">Name of the list.</param>
        /// <param name="source">The source.</param>
        /// <param name="chemicals">The chemicals.</param>
        /// <returns></returns>
        public static async Task AddListInNewDocument(string documentName, string listName, ChemListType listType, IChemicalList source, IReadOnlyList<ChemicalRef> chemicals)
        {
            var clientService = ServiceLocator.Current.GetInstance<IToolboxClientService>();
            var client = clientService.Client;

            // A target chemical is set only when exactly one chemical is passed; zero or several
            // leave it null.
            ChemicalRef targetChemical = null;
            if (chemicals.Count == 1)
                targetChemical = chemicals[0];

            // The new document takes the stereo mode of the source's document. It is awaited first
            // because its Id is needed in the parameters below.
            var document = await client.CreateNewDocumentAsync(documentName, source.Document.StereoMode);

            SessionCreateSubListParameters sessionCreateSubListParameters =
                new SessionCreateSubListParameters(listName, null, listType, -1,
                    document.Id, source.Id, chemicals, targetChemical, false);

            // Creating the list runs as a session action, with a translated caption for the
            // action.
            await client
                .ExecuteSessionActionAsync<SessionCreateSubListParameters, SessionCreateSubListResult>(
                Lang.ResourceManager.Translate("Action.CreatingList"), document, source, sessionCreateSubListParameters);
        }

        /// <summary>
        /// Adds the list.
        /// </summary>
        /// <param name="listName">Name of the list.</param>
        /// <param name="parent">The parent.</param>
        public static void AddList(string listName, ChemListType listType, IChemicalList parent, IChemicalList source, IEnumerable<ChemicalRef> chemicals = null, ChemicalRef targetChemcial=null)
        {
            var client = ServiceLocator.Current.GetInstance<IToolboxClientService>().Client;

            // The task is not awaited, so this method returns before the sub-list exists and does
            // not see its exceptions. When chemicals is null, the source list itself is passed as
            // the chemical set.
            client.CreateSubListAsync(listName, listType, null, parent, source, chemicals ?? source, targetChemcial);
        }
    }
}
