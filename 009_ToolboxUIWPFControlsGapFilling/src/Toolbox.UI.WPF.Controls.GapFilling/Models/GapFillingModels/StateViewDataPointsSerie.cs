using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels
{
    /// <summary>
    /// Stores points for a x/y plot.
    /// </summary>
    public class StateViewDataPointsSerie : INotifyPropertyChanged
    {
        private string _caption;
        private ObservableCollection<GfStateViewDataPoint> _points;
        private EnGfStateViewChemListType _chemListType;

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        public string Caption
        {
            get { return this._caption; }
            set { this._caption = value; this.PropertyChanged(this, new PropertyChangedEventArgs("Caption"));}
        }

        /// <summary>
        /// Gets or sets the points.
        /// </summary>
        public ObservableCollection<GfStateViewDataPoint> Points
        {
            get { return this._points; }
            set { this._points = value; }
        }


        /// <summary>
        /// Gets or sets Chemical List Type.
        /// </summary>
        public EnGfStateViewChemListType ChemListType
        {
            get { return this._chemListType; }
            set
            {
                this._chemListType = value;
                this.PropertyChanged(this, new PropertyChangedEventArgs("ChemListType"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged = (object sender, PropertyChangedEventArgs e) => { };
    }
}
