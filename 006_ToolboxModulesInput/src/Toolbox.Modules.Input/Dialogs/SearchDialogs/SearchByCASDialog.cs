/*
 * Registers the search-by-CAS dialog for composition; NonShared gives every importer a fresh
 * window, and all behaviour comes from the base window, selected by the SearchByCAS dialog type.
 */
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISearchByCASDialog))]
    public class SearchByCASDialog : SearchByDialogBaseWindow, ISearchByCASDialog
    {
        [ImportingConstructor]
        public SearchByCASDialog(IToolboxClientService client, IDocumentTree documentTree, IToolboxSettingsService settingsSvr)
            : base(client, documentTree, settingsSvr, SearchByDialogType.SearchByCAS)
        {

        }
    }
}
