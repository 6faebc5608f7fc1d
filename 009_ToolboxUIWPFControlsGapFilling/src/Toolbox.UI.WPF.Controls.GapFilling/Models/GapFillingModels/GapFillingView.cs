using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.General.Predictions;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using System;


namespace Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels
{
    /// <summary>
    /// This base class provides the properties making the view.
    /// </summary>
    
    
        public abstract partial class GapFillingView : ViewModelBase
        {
            /// <summary>
            /// Stores the state view from the model. NOTE: some views need extra translation (because they are splitted).
            /// </summary>
            public readonly GfStateView ClientServerView;

            // Variables and Methods

            /// <summary>
            /// Access for the prediction approach type functionality.
            /// </summary>
            private ToolboxPredictionApproach _approachType;

            /// <summary>
            /// The type of the state view.
            /// </summary>
            private EnGfStateViewTypes _stateViews;

            /// <summary>
            /// The views priority
            /// </summary>
            private int _priority;

            /// <summary>
            /// The state whether this view is selected.
            /// </summary>
            private bool _isSelected;


            /// <summary>
            /// Determines, whether this state view holds plottable data or not.
            /// </summary>
            /// <returns></returns>
            public bool IsPlottable()
            {
                return StateViews != EnGfStateViewTypes.Table && StateViews != EnGfStateViewTypes.Text;
            }

            /// <summary>
            /// Holds the drawing canvas model.
            /// </summary>
            private ViewControl _model;


            /// <summary>
            /// Gets or sets the model.
            /// </summary>
            public ViewControl Model
            {
                get { return this._model; }
                set { this._model = value; }
            }

            /// <summary>
            /// Gets or sets the Type of the prediction approach this state view belongs to.
            /// </summary>
            public ToolboxPredictionApproach ApproachType
            {
                get { return this._approachType; }
                set { this._approachType = value; OnPropertyChanged("ApproachType"); }
            }

            /// <summary>
            /// Gets or sets the type of this state view.
            /// </summary>
            public EnGfStateViewTypes StateViews
            {
                get { return this._stateViews; }
                set { this._stateViews = value; OnPropertyChanged("StateViews"); }
            }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        public int Priority
            {
                get { return this._priority; }
                set { this._priority = value; OnPropertyChanged("Priority"); }
            }

            /// <summary>
            /// Gets or sets a value indicating whether state is selected.
            /// </summary>
            public bool IsSelected
            {
                get { return this._isSelected; }
                set { this._isSelected = value; OnPropertyChanged("IsSelected"); }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this state view is visible or not.
            /// </summary>
            private bool _isNotHidden;
            /// <summary>
            /// Gets or sets a value indicating whether this state view is hidden or not.
            /// </summary>

            public bool IsNotHidden
            {
                get { return this._isNotHidden; }
                set { this._isNotHidden = value; this.OnPropertyChanged("IsNotHidden"); }
            }

            /// <summary>
            /// Holds the unique name of the state view.
            /// </summary>
            private string _uniqueName;

            /// <summary>
            /// Gets or sets the unique name identifing the state view.
            /// </summary>
            public string UniqueName
            {
                get { return this._uniqueName; }
                set { this._uniqueName = value; }
            }

            /// <summary>
            /// Holds whether this is a state view for an abstract chart
            /// </summary>
            private bool _isAbstractChart;

            /// <summary>
            /// Gets or sets a value indicating whether this is a state view for an abstract chart.
            /// </summary>
            public bool IsAbstractChart
            {
                get { return this._isAbstractChart; }
                set { this._isAbstractChart = value; }
            }

            /// <summary>
            /// Initialize the GapFillingView instance with a CSModel type state view.
            /// </summary>
            /// <param name="clientServerView">The CSModel type state view.</param>
            protected GapFillingView(GfStateView clientServerView)
            {
                this.ClientServerView = clientServerView;
                this.IsNotHidden = true;
                this.ApproachType = clientServerView.Approach;
            }

            /// <summary>
            /// Initialize the GapFillingView instance with a approach type type.
            /// </summary>
            /// <param name="ot">The type of the priduction approach type.</param>
            protected GapFillingView(ToolboxPredictionApproach ot)
            {
                this.ClientServerView = null;
                this.IsNotHidden = true;
                this.ApproachType = ot;
            }
        }
}
