/*
 * Search dialog for chemical names, built fresh by MEF on each import. All of the search behaviour
 * comes from the base window, selected by the name search type passed in. The explicit members
 * route the interface's Title and ShowDialog to the window.
 */
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// Interaction logic for SearchByName.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISearchByNameDialog))]
    public class SearchByNameDialog : SearchByDialogBaseWindow, ISearchByNameDialog
    {
        /// <summary>
        /// The three injected services are passed straight to the base window along with
        /// SearchByName.
        /// </summary>
        [ImportingConstructor]
        public SearchByNameDialog(IToolboxClientService client, IDocumentTree documentTree, IToolboxSettingsService settingsSvr) 
            : base(client,documentTree, settingsSvr, SearchByDialogType.SearchByName)
        {
        }

        #region ISearchByNameDialog Members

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
