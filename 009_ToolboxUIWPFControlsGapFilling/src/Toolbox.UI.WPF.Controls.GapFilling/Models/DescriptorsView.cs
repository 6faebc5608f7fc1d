/*
 * Models the descriptor choice for one prediction approach: a list of active descriptors, a list
 * of possible ones, a moveable flag derived from the approach and the active list, and three
 * commands. Each command turns a data grid selection into a data collection request. The class is
 * exported through MEF and receives the session view model by import. Each command calls Collect
 * with its own DataCollectType, and Collect raises DataCollectRequested for its subscribers; the
 * view gathers no data itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.General.Predictions;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models
{
    [Export(typeof(DescriptorsView))]
    public class DescriptorsView : GapFillingModels.GapFillingView
    {
        private GapFillingSessionControlViewModel gapFillingSessionControlViewModel;
        private EventHandler<CollectDataEventArgs> dataCollectRequested;
        private ICommand collectDataPointsCommand;
        private ICommand collectCorrCommand;
        private ICommand collectInfoCommand;
        
        [Import]
        public GapFillingSessionControlViewModel GapFillingSessionControlViewModel
        {
            get => gapFillingSessionControlViewModel;
            set => gapFillingSessionControlViewModel = value;
        }

        public event EventHandler<CollectDataEventArgs> DataCollectRequested
        {
            add => dataCollectRequested += value;
            remove => dataCollectRequested -= value;
        }

        public ICommand CollectDataPointsCommand
        {
            get => collectDataPointsCommand;
            set => collectDataPointsCommand = value;
        }

        public ICommand CollectCorrCommand
        {
            get => collectCorrCommand;
            set => collectCorrCommand = value;
        }

        public ICommand CollectInfoCommand
        {
            get => collectInfoCommand;
            set => collectInfoCommand = value;
        }

        public DescriptorsView(ToolboxPredictionApproach approach, List<Descriptor> available, List<Descriptor> possible) : base(approach)
        {
            // Starts with a no-op handler so Collect can raise the event without a null check.
            dataCollectRequested = (a, b) => { };
            
            Priority = 0;

            // The order matters. The handler is attached to this collection before the available
            // descriptors are added, so each Add recomputes IsMoveable. Items are added directly,
            // bypassing the setter's sort, so they keep the order of available. A collection
            // assigned later through the setter gets no such handler.
            ActiveDescriptors  = new ObservableCollection<Descriptor>();
            PossibleDescriptors = new ObservableCollection<Descriptor>(possible);
            ActiveDescriptors.CollectionChanged += (s, a) => IsMoveable = GetActiveState();
            available.ForEach(a => ActiveDescriptors.Add(a));
            // Covers an empty available list, where no CollectionChanged event fires.
            IsMoveable = GetActiveState();
            CollectDataPointsCommand = new ParameterCommand(a => Collect(a, DataCollectType.DataPoints));
            CollectCorrCommand = new ParameterCommand(a => Collect(a, DataCollectType.Corr));
            CollectInfoCommand = new ParameterCommand(a => Collect(a, DataCollectType.Information));
        }

        private void Collect(object o, DataCollectType type)
        {
            // Any parameter that is not a DataGrid is ignored without a message.
            var dataGrid = o as DataGrid; if (dataGrid == null) return;
            // Each selected cell contributes its row's descriptor name, and duplicates are kept.
            // For example, three cells selected across two descriptor rows give three names, one
            // of them twice. Cells whose item is not a Descriptor are dropped, and ToList takes a
            // snapshot before the handlers run.
            var descriptors = dataGrid.SelectedCells.Select(y => y.Item as Descriptor)
                .Where(d => d != null).Select(z => z.Name);
            dataCollectRequested(this, new CollectDataEventArgs()
            {
                Descriptors = descriptors.ToList(),
                CollectDataType = type
            });
        }

        /// <summary>
        /// Uses the base class's approach type. The similarity approach is moveable only while no
        /// descriptor is active, so it turns false once one descriptor is added. The other listed
        /// approaches return true, and any other value returns false. With the similarity approach,
        /// a null ActiveDescriptors throws.
        /// </summary>
        public bool GetActiveState()
        {
            var type = ApproachType;
            switch (type)
            {
                case ToolboxPredictionApproach.PredictionNeural: 
                    return true;
                case ToolboxPredictionApproach.PredictionSimilarity: 
                    return ActiveDescriptors.Count < 1;
                case ToolboxPredictionApproach.PredictionClosestRaw: 
                case ToolboxPredictionApproach.PredictionClosestWeighted: 
                case ToolboxPredictionApproach.Sigmoid: 
                case ToolboxPredictionApproach.GTIA:
                    return true;
                default:
                    return false;
            }
        }

        private bool isMoveable;
        public bool IsMoveable
        {
            get => isMoveable;
            set
            {
                isMoveable = value;
                OnPropertyChanged(nameof(IsMoveable));
            }
        }

        private ObservableCollection<Descriptor> activeDescriptors;
        public ObservableCollection<Descriptor> ActiveDescriptors
        {
            get => activeDescriptors;
            set
            {
                // Stores a copy sorted by Name rather than the collection passed in, so later
                // changes to the argument are not seen here.
                if (value != null)
                    activeDescriptors = new ObservableCollection<Descriptor>(value.OrderBy(x=>x.Name));
                else
                    activeDescriptors = null;
                
                OnPropertyChanged(nameof(ActiveDescriptors));
            }
        }

        private ObservableCollection<Descriptor> possibleDescriptors;
        public ObservableCollection<Descriptor> PossibleDescriptors
        {
            get => possibleDescriptors;
            set
            {
                possibleDescriptors = value != null
                    ? new ObservableCollection<Descriptor>(value.OrderBy(x=>x.Name))
                    : null;
                
                OnPropertyChanged(nameof(PossibleDescriptors));
            }
        }
        
        private Descriptor selectedActiveDescriptor;
        public Descriptor SelectedActiveDescriptor
        {
            get => selectedActiveDescriptor;
            set
            {
                selectedActiveDescriptor = value;
                OnPropertyChanged(nameof(SelectedActiveDescriptor));
            }
        }
    }
    
}
