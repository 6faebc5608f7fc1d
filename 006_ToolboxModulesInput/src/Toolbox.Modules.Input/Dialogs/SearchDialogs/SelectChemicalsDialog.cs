/*
 * Dialog for picking chemicals from a list the caller already has, created anew by MEF for each
 * import. Unlike the search dialogs, it is filled through LoadList before it is shown. The base
 * window's search control then displays the list with each chemical's status. Title and ShowDialog
 * are mapped for the interface as in the other dialogs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// Interaction logic for SelectChemicalsDialog.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ISelectChemicalsDialog))]
    public class SelectChemicalsDialog : SearchByDialogBaseWindow, ISelectChemicalsDialog
    {
        [ImportingConstructor]
        public SelectChemicalsDialog(IToolboxClientService client, IDocumentTree documentTree, IToolboxSettingsService settingsSvr)
            : base(client, documentTree, settingsSvr, SearchByDialogType.SelectChemicals)
        {
        }

        /// <summary>
        /// Call this before ShowDialog, since the modal ShowDialog does not return until the dialog
        /// closes.
        /// </summary>
        public void LoadList(IChemicalList list, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected)
        {
            SearchDialogControl.LoadChemicalList(list, chemStatuses, autoSelected, false);
        }

        #region ISelectChemicalsDialog Members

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

        /// <summary>
        /// Returns the window's DialogResult, which is true, false or null.
        /// </summary>
        bool? ISearchByDialogBase.ShowDialog()
        {
            return base.ShowDialog();
        }

        #endregion
    }
}
