/*
 * Holds the selection state behind a gap-filling details view: a collection of data point
 * structures, the active one and a subcategorization string, each raising PropertyChanged when
 * set. Setting a non-null active structure passes its PointIds to the callback given to the
 * constructor. When the collection changes and nothing is active, its first item becomes active.
 * The ViewEndpointDataView command looks up the active structure's chemical in StateList and opens
 * an explainer dialog through DialogService, so Client, DialogService and StateList must be
 * assigned before the command runs.
 */
using CommonServiceLocator;
using RENDALOR.UI.WPF.Tools.Commands;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using System.Windows;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Modules.DatapointExplainer.Views;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    public class DetailsViewModel : INotifyPropertyChanged
    {
        private Toolbox.UI.WPF.Controls.GapFilling.Models.DataPointStructure _activeStructure = default(Models.DataPointStructure);
        private string _selectedSubcategorization = default(string);
        private ActionCommand _viewEndpointDataView = default;
        private ObservableCollection<Toolbox.UI.WPF.Controls.GapFilling.Models.DataPointStructure> _structures = default(ObservableCollection<Models.DataPointStructure>);

        public Toolbox.UI.WPF.Controls.GapFilling.Models.DataPointStructure ActiveStructure
        {
            get
            {
                return this._activeStructure;
            }
            set
            {
                this._activeStructure = value;
                // The callback runs before PropertyChanged is raised, and only for a non-null
                // value; setting null clears the selection without calling it.
                if (this.ActiveStructure != null)
                    this.StructureSelectedAction(this.ActiveStructure.PointIds);
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(ActiveStructure)));
            }
        }

        public string SelectedSubcategorization
        {
            get
            {
                return this._selectedSubcategorization;
            }
            set
            {
                this._selectedSubcategorization = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(SelectedSubcategorization)));
            }
        }

        public ObservableCollection<Models.DataPointStructure> Structures
        {
            get
            {
                return this._structures;
            }
            set
            {
                this._structures = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs(nameof(Structures)));

                // Removing before adding keeps a single subscription to the assigned collection,
                // even when the same collection is assigned again.
                Structures.CollectionChanged -= OnStructuresChanged;
                Structures.CollectionChanged += OnStructuresChanged;
            }
        }

        /// <summary>
        /// The data callback receives the point ids of each structure that becomes active.
        /// </summary>
        public DetailsViewModel(Action<List<int>> data)
        {
            Structures = new ObservableCollection<Models.DataPointStructure>();

            Structures.CollectionChanged += OnStructuresChanged;
            StructureSelectedAction = data;
        }

        public IToolboxClient Client { get; set; }
        public IDialogService DialogService { get; set; }
        public IGapFillingStateList StateList { get; set; }

        private Action<List<int>> _structureSelectedAction = default(Action<List<int>>);
        private Action<List<int>> StructureSelectedAction
        {
            get
            {
                return this._structureSelectedAction;
            }
            set
            {
                this._structureSelectedAction = value;
            }
        }

        public ActionCommand ViewEndpointDataView
        {
            get
            {
                // Created on first access; every later access returns the same command instance.
                if (_viewEndpointDataView == null)
                    _viewEndpointDataView = new ActionCommand(ShowEndpointData);

                return _viewEndpointDataView;
            }
        }

        /// <summary>
        /// Starting with an empty delegate lets the setters raise the event without checking for
        /// subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private void OnStructuresChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Example: adding a first structure to an empty collection with no active one makes it
            // active; further adds, or removing that item, leave ActiveStructure unchanged.
            if (this.ActiveStructure == null && this.Structures != null && this.Structures.Count > 0)
            {
                this.ActiveStructure = this.Structures[0];
            }
        }

        private void ShowEndpointData()
        {
            // Needs a non-null ActiveStructure, since its ChemId selects the chemical.
            ChemicalRef chemicalRef =  StateList.GetChemicalById(this.ActiveStructure.ChemId);           
            Chemical chemical = new Chemical(StateList, chemicalRef);

            // The dialog state combines the document, the state list, the active session's entry
            // pertinence record and the chemical wrapped above.
            ToolboxUiState uiState = new ToolboxUiState(StateList.Document, StateList, StateList.ActiveGapFillingSession.EntryPertinenceRecord(StateList), chemical);

            this.DialogService.ShowDialog(new DatapointExplainerWindow(uiState, this.Client), WindowStartupLocation.CenterOwner);

        }
    }
}
