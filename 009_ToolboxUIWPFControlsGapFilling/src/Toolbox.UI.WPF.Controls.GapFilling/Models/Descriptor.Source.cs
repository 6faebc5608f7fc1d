using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models
{
    /// <summary>
    /// A descriptor offered by a data source: its source options and what it is used as.
    /// </summary>
    public partial class Descriptor
    {
        /// <summary>
        /// Units is taken from source.Unit, so it stays null when source is null. The setters below
        /// raise PropertyChanged during construction, which is safe because the handler is already
        /// a no-op delegate by then.
        /// </summary>
        public Descriptor(string name, string information, GfDataSourceOptions source)
        {
            // Goes through the Name setter, so PropertyChanged fires for Name even while
            // constructing.
            Name = name;
            Information = information;
            // Source is set before Units so that DataUse reads this source from the start.
            Source = source;
            Units = source?.Unit;
        }

        /// <summary>
        /// Gets or sets where the descriptor's values come from.
        /// </summary>
        public GfDataSourceOptions Source { get; set; }

        /// <summary>
        /// Gets what the descriptor is used as (a <see cref="DataUseOptions"/> value).
        /// </summary>
        public long DataUse => Source?.DataUseType ?? (long)DataUseOptions.Client;

        /// <summary>
        /// Gets the calculator the descriptor's values are calculated with.
        /// </summary>
        public System.Guid? Key => Calculator?.Guid;
    }
}
