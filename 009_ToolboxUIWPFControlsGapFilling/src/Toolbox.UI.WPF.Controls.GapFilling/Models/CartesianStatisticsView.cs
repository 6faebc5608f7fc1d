/*
 * Holds a ready-made table of strings for a statistics view. Data holds the cell text as a
 * sequence of rows, Columns and Rows hold the header labels, and CalculateQ2Command is a delegate
 * that callers invoke to get a command. The constructor stores each argument as given, with no
 * copying or checks, and passes the state view to the base class.
 */
using System.Collections.Generic;
using System.Windows.Input;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models
{
    public class CartesianStatisticsView : GapFillingModels.GapFillingView
    {
        private IEnumerable<IEnumerable<string>> _data;
        private IEnumerable<string> columns;
        private IEnumerable<string> rows;
        private System.Func<ICommand> calculateQ2Command;

        public IEnumerable<IEnumerable<string>> Data
        {
            get { return this._data; }
            set { this._data = value; }
        }

        public IEnumerable<string> Columns
        {
            get { return this.columns; }
            set { this.columns = value; }
        }
        
        public IEnumerable<string> Rows
        {
            get { return this.rows; }
            set { this.rows = value; }
        }
        
        /// <summary>
        /// Only the constructor can set this. The ICommand comes from calling the delegate, not
        /// from the property itself.
        /// </summary>
        public System.Func<ICommand> CalculateQ2Command
        {
            get { return this.calculateQ2Command; }
            private set { this.calculateQ2Command = value; }
        }
        
        public CartesianStatisticsView(GfStateView clientServerView, IEnumerable<IEnumerable<string>> data, IEnumerable<string> col, IEnumerable<string> rows, System.Func<ICommand> calculateQ2Command) : base(clientServerView)
        {
            Data = data;
            Columns = col;
            Rows = rows;
            CalculateQ2Command = calculateQ2Command;
        }
    }
}
