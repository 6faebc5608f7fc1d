using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using RENDALOR.Controls;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Views;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Results;
using Toolbox.General.EndpointTree;
using Toolbox.General.Substance;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.TTSC;
using Toolbox.Modules.Input.Dialogs.SearchDialogs;
using Toolbox.UI.WPF.Dialogs.QueryTool;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Modules.Input
{
	/// <summary>
	/// Controller class which holds references to all available input UIs for the given application.
	/// It exports a set of UI control references, which can be used within the UI to show UIs for querying and data input.
	/// </summary>
	public partial class InputModuleController: ICurrentUIStateService, IInputModuleController, IMenuItemsProvider<DM_DepictionCellContext>
	{
		#region Public Commands

		/// <summary>
		/// Opens the query tool for the list of the arguments (the selected document when none) and runs the search defined.
		/// </summary>
		private async Task HandleQueryToolImpl(InvokeQueryToolArgs arg)
		{
			// Kept so that RunQueryToolTask can hand the search result to the caller's
			// SearchCompletedCallback once the search ends.
			m_InvokeQueryToolArgs = arg;
			m_QueryToolMode = arg.Mode;
			InitialChemicalList = arg.List;
			// A passed list brings its own document. The document tree's current selection decides
			// the target only when no list is given.
			SelectedDocument = arg.List?.Document ?? DocumentTree.SelectedDocument;
			m_SuggestedListName = Properties.Lang.ResourceManager.Translate("QueryTool");
			// The dialog step sets m_IsQueryToolDialogOk. It resets the flag to false first, so a
			// refused data-source check or a declined confirmation skips the search entirely.
			SelectQueryByQueryDialog(m_SuggestedListName);
			if (m_IsQueryToolDialogOk)
				await RunQueryToolTask();
		}

		/// <summary>
		/// Runs the action away from the user interface thread.
		/// </summary>
		private Task RunActionAsync(Action action) => action == null ? Task.CompletedTask : Task.Run(action);

		/// <summary>
		/// Selects the target endpoint for the given argument.
		/// </summary>
		/// <param name="arg">The command argument.</param>
		private async void SelectTargetEndpoint(object arg)
		{
			await this.SelectTargetEndpointAsync(arg);
		}

		/// <summary>
		/// Runs the action passed as command argument.
		/// </summary>
		/// <param name="x">The command argument.</param>
		private async void RunAction(object x)
		{
			// An argument that is not an Action becomes null here, and RunActionAsync then returns
			// a completed task without running anything.
			await this.RunActionAsync(x as Action);
		}

		/// <summary>
		/// Shows a search dialog which enables the selection of an chemicals filter. 
		/// </summary>
		public async void ShowUISubstancesSearch()
		{
			await this.ClientService.Client.UISubstanceSearchAsync(this.DocumentTree.SelectedDocument, DefineSubstanceMode.FILTER_INVERTED);
		}

		/// <summary>
		/// Selects the input chemicals dialog.
		/// </summary>
		/// <returns></returns>
		private async Task SelectInputChemicalsDialog(string title)
		{
			// The dialog is loaded with the result of Copy() rather than the selected list itself.
			// This is null when no list is selected.
			IChemicalList l_filterCopy = this.DocumentTree.SelectedChemicalList?.Copy();
			IEnumerable<int> l_indices = null;
			bool l_selected = false;

			Toolbox.Modules.Input.Dialogs.SearchDialogs.SelectChemicalsDialog selectChemcialsDialog = new Dialogs.SearchDialogs.SelectChemicalsDialog(this.ClientService, this.DocumentTree, this.SettingsService) { Title = title };
			selectChemcialsDialog.SearchDialogControl.LoadChemicalList(l_filterCopy, null, false);
			if(this.DialogService.ShowDialog(selectChemcialsDialog, WindowStartupLocation.CenterOwner) == true)
			{
				SearchResult l_searchResult = selectChemcialsDialog.SearchResult;
				l_filterCopy = l_searchResult.ChemList;
				l_indices = l_searchResult.SelectedIndexes;
				l_selected = true;
			}
		}

		/// <summary>
		/// Selects chemicals by file dialog.
		/// </summary>
		private async Task<IChemicalList> SelectChemicalsByFileDialog()
		{
			return await this.ClientService.Client.UISelectFromSourceAsync(this.DocumentTree.SelectedDocument);
		}

		/// <summary>
		/// Selects the query by query dialog.
		/// </summary>
		/// <param name="title">The title.</param>
		private void SelectQueryByQueryDialog(String title)
		{
			IEndpointController controller = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEndpointController>();
			this.m_IsQueryToolDialogOk = false;

			// In GATHER_DATA mode with no selected data source, only a message is shown. The
			// dialog never opens and m_IsQueryToolDialogOk stays false.
			if(m_QueryToolMode == QueryToolMode.GATHER_DATA && !controller.HasAnySelectedSources)
			{
				this.DialogService.ShowMessage(Properties.Lang.ResourceManager.Translate("CheckDataSource"), Properties.Lang.ResourceManager.Translate("QueryTool"));
				return;
			}
			if(m_QueryToolMode == QueryToolMode.GATHER_DATA)
			{
				String l_caption = Properties.Lang.ResourceManager.Translate("MessageBox.QueryTool.Confirm.Title");
				String l_message = Properties.Lang.ResourceManager.Translate("MessageBox.QueryTool.Confirm.Message");
				Boolean l_confirmationOk = this.DialogService.Confirm(l_message, l_caption);
				if(!l_confirmationOk)
				{
					return;
				}
			}

			// Selected items from databases, inventories and metabolite databases are merged, and
			// only the first item per caption is kept. A source with caption "A" selected both as
			// a database and as an inventory appears once, as the database item, because databases
			// are concatenated first.
			var sources = controller.DatabasesModel.GetSelectedItems.Invoke()
				.Concat(controller.InventoriesModel.GetSelectedItems.Invoke())
				.Concat(controller.MetaboliteDatabasesModel.GetSelectedItems.Invoke())
				.GroupBy(selectionItem => selectionItem.ToolboxObject.Caption).Select(x => x.FirstOrDefault()).Where(x => x != null).ToList();
			
			// Only GATHER_DATA mode reuses the scheme from the previous run and stores it back
			// afterwards. Other modes open with no scheme.
			var dialogScheme = m_QueryToolMode == QueryToolMode.GATHER_DATA ? this.m_CurrentQueryScheme : null;
			QueryToolDialog queryToolDialog = new QueryToolDialog(this.m_QueryToolMode, sources, (items, dlg) => controller.SetCurrentDataSources(items.Select(item=>(item.ToolboxObject.Caption, item.SelectedSubSource)), dlg)) { Scheme = dialogScheme };
			this.m_IsQueryToolDialogOk = this.DialogService.ShowDialog(queryToolDialog, WindowStartupLocation.CenterOwner);
			if(this.m_QueryToolMode == QueryToolMode.GATHER_DATA)
			{
				// The scheme is stored whether the dialog was accepted or not.
				this.m_CurrentQueryScheme = queryToolDialog.Scheme;
			}

			if(this.m_IsQueryToolDialogOk)
			{
				// The search graph is taken only on OK. A cancelled dialog leaves the earlier
				// graph in place, but no search runs.
				this.m_SearchGraph = queryToolDialog.SearchGraph;
			}
		}

		/// <summary>
		/// Runs the query tool task.
		/// </summary>
		/// <returns></returns>
		private async Task RunQueryToolTask()
		{
			// An orphan list is never made the tree's selected list. Instead, the progress panel
			// is shown while it is searched.
			bool useSeparateOrphanList = this.InitialChemicalList != null && this.InitialChemicalList.IsOrphan;

			if(this.InitialChemicalList == null)
			{
				// Initialize default list (selection in internal chem tree)
				this.DocumentTree.SelectedDocument = this.SelectedDocument;
			}
			else if(!useSeparateOrphanList)
			{
				this.DocumentTree.SelectedChemicalList = this.InitialChemicalList;
			}

			String l_statusText = Properties.Lang.ResourceManager.Translate("ChemicalsSearch");
			QuerySearchResult querySearchResult;
			// The finally block clears the progress panel even when QuerySearchAsync throws.
			try
			{
				if(useSeparateOrphanList)
				{
					ProgressPanel.SetIndeterminate(l_statusText, true, true);
				}
				querySearchResult = await this.ClientService.Client.QuerySearchAsync(this.SelectedDocument, this.m_SearchGraph, this.InitialChemicalList, this.m_SuggestedListName, this.m_SelectedQueryChemIds);
			}
			finally
			{
				if(useSeparateOrphanList)
				{
					ProgressPanel.SetIndeterminate(l_statusText, false, true);
				}
			}

			// A null search result yields a null list, which is still passed to the callback
			// below.
			IChemicalList l_resultsList = querySearchResult?.Chemicals;

			// Write results in standard result list assigned to this study document
			if(l_resultsList != null && querySearchResult.Sucess)
			{
				// Orphan results update neither the tree nor any message. They only reach the
				// callback.
				if(!l_resultsList.IsOrphan)
				{
					this.DocumentTree.SelectedChemicalList = l_resultsList;
					this.DialogService.ShowMessage(Properties.Lang.ResourceManager.Format("ChemicalsFound", l_resultsList.Count), Properties.Lang.ResourceManager.Translate("SearchResult"));
					if(querySearchResult.DatCount > 0)
					{
						// DataAugmentationStatus is text. A non-numeric value or 0 gives an empty
						// note; any other number is inserted as its raw text.
						String l_whatHappendToData = !Int32.TryParse(querySearchResult.DataAugmentationStatus, out Int32 l_status) || l_status == 0 ? "" :
							Properties.Lang.ResourceManager.Format("DataModificationTransformed", querySearchResult.DataAugmentationStatus);
						// Data points found but no chemical with data gives the "NoDataAvailable"
						// message instead of counts.
						String l_message = querySearchResult.ChemsWithData > 0 ? Properties.Lang.ResourceManager.Format("DataPointsAddedToChemicals", querySearchResult.DatCount, querySearchResult.ChemsWithData, l_whatHappendToData) : Properties.Lang.ResourceManager.Translate("NoDataAvailable");
						this.DialogService.ShowMessage(l_message, Properties.Lang.ResourceManager.Translate("GatherData"));
					}
				}
			}

			// The callback runs on every path that reaches here, including failed searches, with
			// whatever list came back.
			this.m_InvokeQueryToolArgs.SearchCompletedCallback?.Invoke(l_resultsList);
		}
		#endregion
	}
}
