/*
 * Describes one descriptor row for binding: its name, units, data point count, correlation and
 * information text, plus a value type, value lines, a view type and an attached calculator object.
 * Name, Units, DataPoints, Correlation and Information raise PropertyChanged when set. The other
 * members are plain storage.
 */
using System.Collections.Generic;
using System.ComponentModel;

using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UoM.Interfaces;

using Toolbox.Docking.Client;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models
{
    public partial class Descriptor : INotifyPropertyChanged
    {
        public DataValueType DataValueType { get; set; }
        public IEnumerable<string> ValueLines { get; set; }
        public EnGfStateViewTypes ViewType { get; set; }
        public string Name
        {
            get => _name;
            set
            {                
                _name = value;
                // The event is raised without a null check. This relies on the empty delegate
                // attached where the event is declared, which keeps the invocation list non-empty.
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Name)));
            }
        }
        public IUnitInfo Units
        {
            get => _units;
            set
            {
                _units = value; 
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Units)));
            }
        }
        /// <summary>
        /// Reads straight from Units, so it throws NullReferenceException while Units is null. It
        /// also raises no notification of its own when Units changes.
        /// </summary>
        public string UnitString => Units.Unit;
        public int DataPoints
        {
            get => _dataPoints;
            set
            {
                _dataPoints = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(DataPoints)));
            }
        }
        public string Correlation
        {
            get => _correlation; 
            set
            {
                _correlation = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Correlation)));
            }
        }
        public string Information
        {
            get => _information;
            set
            {
                _information = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Information)));
            }
        }
        /// <summary>
        /// Returns Name, which is null until Name is set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #region Private



        private int _dataPoints;

        private string _information;

        private string _correlation;

        private string _name;
        private CalculatorToolboxObjectInfo _calculatorToolboxObjectInfo;
        private IUnitInfo _units;

        #endregion

        public Descriptor()
        {
        }

        /// <summary>
        /// Plain storage with no change notification, unlike Name or Units.
        /// </summary>
        public CalculatorToolboxObjectInfo Calculator
        {
            get { return _calculatorToolboxObjectInfo; }
            set { _calculatorToolboxObjectInfo = value; }
        }
    }
}
