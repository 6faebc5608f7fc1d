using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UoM.Interfaces;
using System.Collections.Generic;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels
{
    /// <summary>
    /// Contains the settings for a view of a X/Y plot.
    /// </summary>
    public class CartesianView : GapFillingView
    {
        /// <summary>
        /// The x axis containing the name of the x value and the labels of the points of a discrete X-axis.
        /// </summary>
        private ViewAxis _xAxis;

        /// <summary>
        /// The y axis of the plot, containing additional information.
        /// </summary>
        private ViewAxis _yAxis;

        /// <summary>
        /// The titles of this view.
        /// </summary>
        private List<string> _titles;

        /// <summary>
        /// The unit of the _title
        /// </summary>
        private IUnitInfo _titleUnit;

        /// <summary>
        /// The subtitle of this view, or null if there is none.
        /// </summary>
        private List<string> _subTitles;

        /// <summary>
        /// Contains the curves stored in this view.
        /// </summary>
        private List<StateViewPointsCurve> _curves;

        /// <summary>
        /// Gets or sets X axis.
        /// </summary>
        public ViewAxis XAxis
        {
            get { return this._xAxis; }
            // The property name is passed as a literal, so it has to be updated by hand if the
            // property is renamed.
            set { this._xAxis = value; OnPropertyChanged("XAxis"); }
        }

        /// <summary>
        /// Gets or sets Y axis.
        /// </summary>
        public ViewAxis YAxis
        {
            // Setting YAxis replaces the whole axis and notifies. Changes made inside the axis
            // object raise nothing from here.
            get { return this._yAxis; }
            set
            {
                this._yAxis = value;

                OnPropertyChanged("YAxis"); 
            }
        }

        /// <summary>
        /// Gets or sets the titles.
        /// </summary>
        public List<string> Titles
        {
            // Titles, TitleUnit, SubTitles and Curves raise no PropertyChanged, so replacing one
            // of them does not refresh existing bindings.
            get { return this._titles; }
            set { this._titles = value; }
        }

        /// <summary>
        /// Gets or sets the title unit.
        /// </summary>
        public IUnitInfo TitleUnit
        {
            get { return this._titleUnit; }
            set { this._titleUnit = value; }
        }

        /// <summary>
        /// Gets or sets the subtitles.
        /// </summary>
        public List<string> SubTitles
        {
            get { return this._subTitles; }
            set { this._subTitles = value; }
        }

        /// <summary>
        /// Gets or sets the curves.
        /// </summary>
        public List<StateViewPointsCurve> Curves
        {
            // The constructor gives an empty list, so Curves is null only if a caller sets it to
            // null.
            get { return this._curves; }
            set { this._curves = value; }
        }

        //Additional axis dimensions.
        /// <summary>
        /// Gets or sets minimum x.
        /// </summary>
        public double MinimumX { get; set; }

        /// <summary>
        /// Gets or sets maximum x.
        /// </summary>
        public double MaximumX { get; set; }

        /// <summary>
        /// Gets or sets maximum y.
        /// </summary>
        public double MaximumY { get; set; }

        /// <summary>
        /// Gets or sets minimum y.
        /// </summary>
        public double MinimumY { get; set; }

        /// <summary>
        /// Holds the descriptors that are current options in some way
        /// NOTE: we need to store this here, as it is not also part of the GF.
        /// </summary>
        private IEnumerable<Descriptor> _activeDescriptors;

        /// <summary>
        /// Holds the descriptors that are current options in some way
        /// NOTE: we need to store this here, as it is not also part of the GF.
        /// </summary>
        private IEnumerable<Descriptor> _allDescriptors;

        /// <summary>
        /// Gets or sets the active descriptors.
        /// </summary>
        public IEnumerable<Descriptor> ActiveDescriptors
        {
            // Stored as given, with no copy and no sorting, unlike DescriptorsView, which keeps a
            // name-sorted copy.
            get { return _activeDescriptors; }
            set { _activeDescriptors = value; OnPropertyChanged("ActiveDescriptors"); }
        }

        /// <summary>
        /// Gets or sets all descriptors.
        /// </summary>
        public IEnumerable<Descriptor> AllDescriptors
        {
            // Stored as given, so later changes to the sequence show up here without a
            // PropertyChanged.
            get { return _allDescriptors; }
            set { _allDescriptors = value; OnPropertyChanged("AllDescriptors"); }
        }

        /// <summary>
        /// Create an instance of a cartesian view
        /// </summary>
        public CartesianView(GfStateView clientServerView, int priority) : base(clientServerView)
        {
            // Titles, SubTitles and Curves start as empty lists, never null, so code can add to
            // them right away.
            this.Titles = new List<string>();
            // Only a GfStateViewCartesian carries a title unit. Every other view type leaves
            // TitleUnit null.
            if (clientServerView is GfStateViewCartesian)
                this.TitleUnit = (clientServerView as GfStateViewCartesian).TitleUnit;
            else
                this.TitleUnit = null;
            this.SubTitles = new List<string>();
            this.Curves = new List<StateViewPointsCurve>();
            // A new cartesian view starts visible, so IsActive depends only on IsSelected.
            this.IsNotHidden = true;
            // The caller supplies the priority. DescriptorsView, by contrast, always uses 0.
            this.Priority = priority;
        }
    }
}
