/*
 * Partial controller part that exposes the module's ribbon commands and reacts to changes of the
 * active chemical list. When the active list changes, it clears and refills help notifications
 * from the list's hint bits, moves its StateChanged subscription to the new list, and re-runs the
 * colouring commands for profiles, metabolisms, databases and grouping methods. It also supplies
 * the depiction cell's context menu for adding chemicals by input method. Other handlers show the
 * colour legend dialogs, check SMILES before a search, forward document close and save, and start
 * query and IUCLID searches through fields that the query tool run reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Events;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure;
using Toolbox.Modules.DataMatrix;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Dialogs.ColorLeged;
using Toolbox.Modules.Input.Helpers;
using Toolbox.Shared;
using RENDALOR.Controls;
using RENDALOR.Localization;
using RENDALOR.UI.WPF;
using RENDALOR.UI.WPF.Tools.Commands;

namespace Toolbox.Modules.Input
{
	/// <summary>
	/// Manages all <b>business logic</b> of Toolbox Input Module
	/// </summary>
	public partial class InputModuleController : ICurrentUIStateService, IInputModuleController, IMenuItemsProvider<DM_DepictionCellContext>
	{
		/// <summary>
		/// Sets the settings key for the recent used files list once, before any instance is
		/// created.
		/// </summary>
		static InputModuleController()
		{
			sLastUsedFilesKey = "General_Recent_UsedFiles";
		}

		#region Ribbon Commands

		#region General settings tab 

		public DelegateCommand SearchByNameCommand
		{
			get { return _searchByNameCommand; }
			private set { _searchByNameCommand = value; }
		}
		public DelegateCommand SearchByStructureCommand
		{
			get { return _searchByStructureCommand; }
			private set { _searchByStructureCommand = value; }
		}
		public DelegateCommand SearchBySubstructureCommand
		{
			get { return _searchBySubstructureCommand; }
			private set { _searchBySubstructureCommand = value; }
		}
		public DelegateCommand OpenFileCommand
		{
			get { return _openFileCommand; }
			private set { _openFileCommand = value; }
		}

		#endregion

		public DelegateCommand InterruptCurrentTaskCommand
		{
			get { return _interruptCurrentTaskCommand; }
			private set { _interruptCurrentTaskCommand = value; }
		}

		#endregion

		#region Input Tab 

		public DelegateCommand InputChemicalCommand
		{
			get { return _inputChemicalCommand; }
			private set { _inputChemicalCommand = value; }
		}
		public DelegateCommand InputMixtureCommand
		{
			get { return _inputMixtureCommand; }
			private set { _inputMixtureCommand = value; }
		}
		public DelegateCommand QuerySearchCommand
		{
			get { return _querySearchCommand; }
			private set { _querySearchCommand = value; }
		}
		public DelegateCommand IUCLIDSimpleSearchCommand
		{
			get { return _iuclidSimpleSearchCommand; }
			private set { _iuclidSimpleSearchCommand = value; }
		}
		public DelegateCommand IUCLIDAdvancedSearchCommand
		{
			get { return _iuclidAdvancedSearchCommand; }
			private set { _iuclidAdvancedSearchCommand = value; }
		}

		#endregion

		#region Import Tab 

		public DelegateCommand SelectFromFileCommand
		{
			get { return _selectFromFileCommand; }
			private set { _selectFromFileCommand = value; }
		}
		public DelegateCommand SelectFromLastUsedFilesCommand
		{
			get { return _selectFromLastUsedFilesCommand; }
			private set { _selectFromLastUsedFilesCommand = value; }
		}
		public DelegateCommand SelectFromLastUsedChemicalsCommand
		{
			get { return _selectFromLastUsedChemicalsCommand; }
			private set { _selectFromLastUsedChemicalsCommand = value; }
		}
		public DelegateCommand SelectFromExampleFolderCommand
		{
			get { return _selectFromExampleFolderCommand; }
			private set { _selectFromExampleFolderCommand = value; }
		}

		#endregion

		#region Edit Tab 

		public DelegateCommand UndoCommand
		{
			get { return _undoCommand; }
			private set { _undoCommand = value; }
		}
		public DelegateCommand RedoCommand
		{
			get { return _redoCommand; }
			private set { _redoCommand = value; }
		}

		#endregion

		#region Results Tab
		public DelegateCommand AboutCommand
		{
			get { return _aboutCommand; }
			private set { _aboutCommand = value; }
		}

		public ParameterCommand SelectTargetEndpointCommand
		{
			get { return _selectTargetEndpointCommand; }
			private set { _selectTargetEndpointCommand = value; }
		}
		#endregion

		public IEventAggregator EventAggregator
		{
			get
			{
				return _eventAggregator;
			}
			set
			{
				_eventAggregator = value;
			}
		}

		public IToolboxCommandInvokeService CommandInvokeService
		{
			get
			{
				return _commandInvokeService;
			}
			private set
			{
				_commandInvokeService = value;
			}
		}

		/// <summary>
		/// Runs in a fixed order: notifications come from the new list's hints, the subscription
		/// moves to it, and colouring is then based on the now-stored list.
		/// </summary>
		private void InputModuleController_ActiveChemicalListChanged(IChemicalList activeList)
		{
			InitializeCommandStates(activeList);
			SubscribeToListChanges(activeList);
			SetColorModeForActiveList();
		}

		/// <summary>
		/// Detaches from the previous list before storing the new one, so a list that is no longer
		/// active stops triggering recolouring; a null argument only unsubscribes and leaves no
		/// active list.
		/// </summary>
		private void SubscribeToListChanges(IChemicalList activeList)
		{
			if (_activeChemicalList != null)
			{
				_activeChemicalList.StateChanged -= _activeChemicalList_StateChanged;
			}

			_activeChemicalList = activeList;

			if (_activeChemicalList != null)
			{
				_activeChemicalList.StateChanged += _activeChemicalList_StateChanged;
			}
		}

		/// <summary>
		/// Only a target endpoint change recolours; every other list operation is ignored here.
		/// </summary>
		private void _activeChemicalList_StateChanged(object sender, ListStateChangedEventArgs e)
		{
			if (e.Operation == ListOperation.TargetEndpointChanged)
			{
				SetColorModeForActiveList();
			}
		}

		/// <summary>
		/// The colour label depends on the stored active list. For example, with no active list, or
		/// a target endpoint without a producer, the "VO_SelectedEndpoint" text is used; with a
		/// producer it is "VO_TargetEndpoint". The same label is passed to each colour command, and
		/// the grouping commands take no parameter.
		/// </summary>
		private void SetColorModeForActiveList()
		{
			var endpointName = _activeChemicalList?.TargetEndpoint?.Producer != null 
				? Properties.Lang.ResourceManager.Translate("VO_TargetEndpoint") 
				: Properties.Lang.ResourceManager.Translate("VO_SelectedEndpoint");

			CommandInvokeService.Invoke(ToolboxConstants.IC_GroupProfilersAndMetabolismsByChanitaEtAl, null);

			CommandInvokeService.Invoke(ToolboxConstants.IC_ColorProfilesBy, endpointName);
			CommandInvokeService.Invoke(ToolboxConstants.IC_ColorMetabolismsBy, endpointName);
			CommandInvokeService.Invoke(ToolboxConstants.IC_ColorDatabasesBy, endpointName);

			CommandInvokeService.Invoke(ToolboxConstants.IC_ColorGroupingMethodsBy, endpointName);
			CommandInvokeService.Invoke(ToolboxConstants.IC_GroupGroupingMethodsByChanitaEtAl, null);
			// Grouping methods are coloured both before and after the grouping command runs.
			CommandInvokeService.Invoke(ToolboxConstants.IC_ColorGroupingMethodsBy, endpointName);
		}

		private void InitializeCommandStates(IChemicalList activeList)
		{
			// Notifications are cleared on every call, so a null list or a list without hints
			// leaves none shown.
			NotificationService?.ClearAll();
			if (activeList != null)
			{
				var hints = activeList.HelpBits.ToList();
				if (!hints.Any())
				{
					return;
				}
				// One UI state, built from the list, its target endpoint producer and the relevant
				// producers, is shared by every notification created in the loop below.
				var root = new ToolboxUiState(activeList,(IResultProducer) activeList.TargetEndpoint.Producer,
										activeList.TargetEndpoint.RelevantProducers.Cast<IResultProducer>().ToList(), null);

				foreach (var h in hints)
				{
					NotificationService.Notify(HelpBitHelper.CreateNotification(h, root));
				}
			}
		}

        #region IMenuItemsProvider implementations

        public DM_DepictionCellContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        /// <summary>
        /// Position of these items among the other context menu providers.
        /// </summary>
        public int Order => 16;

        /// <summary>
        /// Each read builds a new menu tree with new commands. The CAS#, Name, Structure and
        /// Database entries also register their Shift+F4, F5, F6 and F8 shortcuts on every read.
        /// The remaining entries get no shortcut.
        /// </summary>
        public IEnumerable<object> MenuItems
        {
            get
            {
                var mainItem = new MenuItem { Header = Properties.Lang.ResourceManager.Translate("MenuItem.AddInCategory") };
 
                // The variable is reused for each entry that needs its command both in the menu
                // item and in the shortcut registration.
                var segmentedCommand = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.CAS));
                ShortcutService.RegisterShortcut(segmentedCommand, Key.F4, ModifierKeys.Shift);
                mainItem.Items.Add(new MenuItem 
                {
                    Header = "CAS#", 
                    Command = segmentedCommand,
                    InputGestureText = "Shift+F4",
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("CAS#")
                });

                segmentedCommand = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.Name));
                ShortcutService.RegisterShortcut(segmentedCommand, Key.F5, ModifierKeys.Shift);
                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.Name"),
                    Command = segmentedCommand,
                    InputGestureText = "Shift+F5",
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Name")
                });

                segmentedCommand = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.SMILES));
                ShortcutService.RegisterShortcut(segmentedCommand, Key.F6, ModifierKeys.Shift);
                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.Structure"),
                    Command = segmentedCommand,
                    InputGestureText = "Shift+F6",
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Structure")
                });
                
                segmentedCommand = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.Database));
                ShortcutService.RegisterShortcut(segmentedCommand, Key.F8, ModifierKeys.Shift);
                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.DatabaseSelect"),
                    Command = segmentedCommand,
                    InputGestureText = "Shift+F8",
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Select from Database")
                });

                // Uses the same icon as the plain database entry and gets no keyboard shortcut.
                segmentedCommand = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.MetaboliteDatabase));
                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.MetaboliteDatabaseSelect"),
                    Command = segmentedCommand,
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Select from Database")
                });

                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.InventorySelect"),
                    Command = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.Inventory)),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Select from Inventory")
                });
                
                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.FileSelect"),
                    Command = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.File)),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Select from File")
                });
                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.Substructure"),
                    Command = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.SMARTS)),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Substructure")
                });
                mainItem.Items.Add(new MenuItem
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.Substance"),
                    Command = new ActionCommand(() => UpdateDepictionCellContext(InputMethod.Substance)),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Substance")
                });

                return new []{ mainItem };
            }
        }
        
        /// <summary>
        /// Does nothing when no depiction cell context has been set; otherwise the chosen method is
        /// handed to AddChemicalsToSelectedList.
        /// </summary>
        private async void UpdateDepictionCellContext(InputMethod method)
        {
            if (Context == null)
            {
                return;
            }

            AddChemicalsToSelectedList(method);
        }

        #endregion

		#region Commands

		#region Input Ribbon Tabs functionality

		/// <summary>
		/// The simple legend shows on each call until the user skips it. The flag changes only when
		/// the dialog is confirmed with skip chosen, and then takes the dialog's CanSkipLegend
		/// value, so it can be set back to false.
		/// </summary>
		private void ShowSimpleColorLegend(object ignore = null)
		{
			if(!_simpleLegendSkipped)
			{
				var dlg = ToolboxColorLegendDialog.SimpleLegend();

				if(DialogService.ShowDialog(dlg, WindowStartupLocation.CenterOwner))
				{
					if(dlg.ShouldSkipLegend)
					{
						_simpleLegendSkipped = dlg.CanSkipLegend;
					}
				}
			}
		}

		/// <summary>
		/// The full legend has no skip option and is shown on every call.
		/// </summary>
		private void ShowFullColorLegend(object ignore)
		{
			var dlg = ToolboxColorLegendDialog.FullLegend();

			DialogService.ShowDialog(dlg, WindowStartupLocation.CenterOwner);
		}

        /// <summary>
        /// Parses the SMILES first only to check it. On a parse error the exception is handled in
        /// debug mode and the method returns null instead of a tuple, so callers must check for
        /// null before reading the list, indices or flag.
        /// </summary>
        public async Task<Tuple<IChemicalList, List<int>, bool>> GetListWithSearchBySmilesResults(string smiles, bool displaySelectionDialog, bool calledFromSui = false)
        {
            try
            {
                new RENDALOR.MolGraph.SMILES.SmilesParser().Parse(smiles);
            }
            catch (Exception ex)
            {
                ex.HandleInDebugMode("Structure reading from clipboard", "Building structure representation");

                return null;
            }
            return await SearchBySmilesAsync(smiles, displaySelectionDialog, calledFromSui);
        }
        #endregion

		#region Documents

		/// <summary>
		/// A parameter that is not an IDocument reaches CloseDocumentAsync as null.
		/// </summary>
		private async void CloseDocument(object x)
		{
			await CloseDocumentAsync(x as IDocument);
		}

		/// <summary>
		/// A parameter that is not an IDocument reaches SaveDocumentIfChangedAsync as null.
		/// </summary>
		private async void SaveDocument(object x)
		{
			await SaveDocumentIfChangedAsync(x as IDocument);
		}

		#endregion

		/// <summary>
		/// Opens the query tool in order to search for chemicals.
		/// </summary>
		private void QuerySearch()
		{
			// Runs with default arguments, so no starting list is given.
			HandleQueryToolImpl(new InvokeQueryToolArgs());
		}

		/// <summary>
		/// Searches for IUCLID entries.
		/// </summary>
		private void IUCLIDSimpleSearch()
		{
			IUCLIDSearchDialogInputHelper(new InvokeQueryToolArgs(), IUCLIDSearchMode.Simple);
		}
		
		/// <summary>
		/// Searches for IUCLID entries.
		/// </summary>
		private void IUCLIDAdvancedSearch()
		{
			IUCLIDSearchDialogInputHelper(new InvokeQueryToolArgs(), IUCLIDSearchMode.Advanced);
		}

		/// <summary>
		/// Lets the user define an IUCLID search and runs it as a query tool search into the selected document.
		/// </summary>
		private async void IUCLIDSearchDialogInputHelper(InvokeQueryToolArgs args, IUCLIDSearchMode mode)
		{
			// If the dialog yields no search, the method returns before any field changes, so an
			// earlier query tool setup stays as it was.
			if (!IUCLIDSearchInit.GetIUCLIDSearch(DialogService, mode, out var search, out _, out _))
				return;

			// RunQueryToolTask takes no arguments, so the arguments, starting list, target
			// document, search graph and suggested list name are all stored in fields before it is
			// awaited.
			m_InvokeQueryToolArgs = args;
			InitialChemicalList = args.List;
			SelectedDocument = DocumentTree.SelectedDocument;
			m_SearchGraph = search;
			m_SuggestedListName = Properties.Lang.ResourceManager.Translate("IUCLIDSearch");
			await RunQueryToolTask();
		}

		#endregion

	}
}
