/*
 * Search dialog for IUCLID identifiers, which MEF creates as a new instance for each import. It
 * hands its services and the IUCLID id search type to the shared base window, which does the
 * searching. It maps the interface's Title and ShowDialog onto the window's own members.
 */
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// Interaction logic for SearchByIUCLIDIdDialog.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISearchByIUCLIDIdDialog))]
    public class SearchByIUCLIDIdDialog : SearchByDialogBaseWindow, ISearchByIUCLIDIdDialog
    {
        /// <summary>
        /// MEF calls this constructor and injects the client, document tree and settings services.
        /// </summary>
        [ImportingConstructor]
        public SearchByIUCLIDIdDialog(IToolboxClientService client, IDocumentTree documentTree, IToolboxSettingsService settingsSvr)
            : base(client, documentTree, settingsSvr, SearchByDialogType.SearchByIUCLIDId)
        {
        }

        #region ISearchByIUCLIDIdDialog Members

        /// <summary>
        /// Implemented explicitly, so these members serve only callers that go through the
        /// interface.
        /// </summary>
        string ISearchByDialogBase.Title
        {
            get
            {
                return this.Title;
            }
            set
            {
                this.Title = value;
            }
        }

        bool? ISearchByDialogBase.ShowDialog()
        {
            return base.ShowDialog();
        }

        #endregion
    }
}
