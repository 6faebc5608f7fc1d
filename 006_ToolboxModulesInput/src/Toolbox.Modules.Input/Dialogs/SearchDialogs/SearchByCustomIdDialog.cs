/*
 * Exports the search-by-custom-id dialog as a non-shared composition part, so each import builds a
 * new window; the base window does all the work, driven by the SearchByCustomId dialog type.
 */
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    [Export(typeof(ISearchByCustomIdDialog))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SearchByCustomIdDialog : SearchByDialogBaseWindow, ISearchByCustomIdDialog
    {
        [ImportingConstructor]
        public SearchByCustomIdDialog(IToolboxClientService client, IDocumentTree documentTree, IToolboxSettingsService settingsSvr)
            : base(client, documentTree, settingsSvr, SearchByDialogType.SearchByCustomId)
        {

        }
    }
}
