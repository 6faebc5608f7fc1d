using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UoM.Interfaces;
using OxyPlot;
using System.Linq;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels
{
    /// <summary>
    /// Contains the settings for a view of a X/Y plot, displaying a point at the X/Y value.
    /// </summary>
    public class CartesianPointView : CartesianView
    {
        /// <summary>
        /// Trigger this event when the position of added/set informative points should be recalculated in the DataPointsStore
        /// </summary>
        public EventHandler<PointEventArgs> MarkedPointsChanged;

        /// <summary>
        /// Holds the different types of datapoints used for the plot
        /// </summary>
        private List<StateViewDataPointsSerie> _dataSeries;

        /// <summary>
        /// Holds the points that should be marked with a thick border
        /// </summary>
        private IEnumerable<int> _selectedPoints;

        /// <summary>
        /// The plot's prediction
        /// </summary>
        public GfStateViewPoint Prediction;

        /// <summary>
        /// Used to draw the prediction (confidence) interval
        /// </summary>
        public double? PredictionMin;

        /// <summary>
        /// Used to draw the prediction (confidence) interval
        /// </summary>
        public double? PredictionMax;



        /// <summary>
        /// Holds one or more serieses of X/Y values, they may differ in color or shape. One should be the toolbox data type, a second one may be the experimental data type (if existing).
        /// </summary>
        public List<StateViewDataPointsSerie> DataSeries
        {
            get { return this._dataSeries; }
            set { this._dataSeries = value; }
        }


        /// <summary>
        /// Creates a new instance of this class, also assigning the titles as necessary (for x/y plot this is x and y).
        /// </summary>
        /// <param name="clientServerView">Stores the data to make the view. Only 
        /// used for CartesianPointView (x/y corellation), discrete X-axes.</param>
        /// <param name="priority"></param>
        public CartesianPointView(GfStateView clientServerView, int priority) : base(clientServerView, priority)
        {
            this.MarkedPointsChanged = (sender, e) => { };
            this.DataSeries = new List<StateViewDataPointsSerie>();
            this.SelectedPoints = new List<int>();
        }

        /// <summary>
        /// Create a new instance of this class from a state view, priority, the datapoint store (of intercorrelations), the family group (including units) 
        /// and the active and all descriptors.
        /// </summary>
        public CartesianPointView(GfStateView clientServerView, int priority, GfStateViewDataPoints intercorrelations, IFamilyGroup familyGroup, IEnumerable<Descriptor> descriptors, IEnumerable<Descriptor> allDescriptors) : this(clientServerView, priority)
        {
            this.AllDescriptors = allDescriptors;
            this.ActiveDescriptors = descriptors;

            //add data and prediction 
            if (intercorrelations.XMin.HasValue && intercorrelations.XMax.HasValue)
            {
                this.MinimumX = intercorrelations.XMin.Value;
                this.MaximumX = intercorrelations.XMax.Value;
            }
            if (intercorrelations.YMin.HasValue && intercorrelations.YMax.HasValue)
            {
                this.MinimumY = intercorrelations.YMin.Value;
                this.MaximumY = intercorrelations.YMax.Value;
            }

            //assign Axes information
            this.XAxis = new Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models.ViewAxis(intercorrelations.XAxis.Variable,
                familyGroup.Unit(intercorrelations.XAxis.ScaleOrUnit), intercorrelations.XAxis.ValueType, intercorrelations.XAxis.ValueLines, EnGfStateViewTypes.Correlation);
            this.YAxis = new Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models.ViewAxis(intercorrelations.YAxis.Variable,
                familyGroup.Unit(intercorrelations.YAxis.ScaleOrUnit), intercorrelations.YAxis.ValueType, intercorrelations.YAxis.ValueLines, EnGfStateViewTypes.Correlation);

            ExtractDataSeries(intercorrelations, this);
            ExtractPrediction(intercorrelations, this);
            this.StateViews = intercorrelations.ViewType;

        }

        /// <summary>
        /// Points from the DataPointsSeries that should be marked
        /// </summary>
        public IEnumerable<int> SelectedPoints
        {
            get
            {
                return this._selectedPoints;
            }

            set
            {
                this._selectedPoints = value;
            }
        }
        /// <summary>
        /// This method extracts the data series from the CS model and adds it to the state view.
        /// NOTE: DOES NOT REGENERATE!
        /// </summary>
        /// <param name="castedView"></param>
        /// <param name="ctv"></param>
        public static void ExtractDataSeries(GfStateViewDataPoints castedView, CartesianPointView ctv)
        {
            foreach (GfStateViewDataPointsSerie dps in castedView.DataSeries)
            {
                StateViewDataPointsSerie serie = new StateViewDataPointsSerie();
                serie.Points = new System.Collections.ObjectModel.ObservableCollection<GfStateViewDataPoint>(dps.Points);
                serie.Caption = dps.Caption;
                serie.ChemListType = dps.ChemListType;
                ctv.DataSeries.Add(serie);
            }

        }

        /// <summary>
        /// This method extracts the prediction from the CS model and adds it to the state view.
        /// NOTE: DOES NOT REGENERATE!
        /// </summary>
        /// <param name="castedView"></param>
        /// <param name="ctv"></param>
        public static void ExtractPrediction(GfStateViewDataPoints castedView, CartesianPointView ctv)
        {
            if (castedView.Prediction != null)
            {
                ctv.DataSeries.Add(new StateViewDataPointsSerie() { ChemListType = EnGfStateViewChemListType.Prediction, Points = new System.Collections.ObjectModel.ObservableCollection<GfStateViewDataPoint>() { new GfStateViewDataPoint(castedView.Prediction) } });
            }
        }
    }
}
