using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The number of data sources chosen changed; with the tip shown about the choice.
    /// </summary>
    public class DataSourceCountChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both are set once, so the tip always goes with the count it was made for.
        /// </summary>
        public DataSourceCountChangedEventArgs(int count, string tip)
        {
            Count = count;
            Tip = tip;
        }

        public int Count { get; }

        public string Tip { get; }
    }
}
