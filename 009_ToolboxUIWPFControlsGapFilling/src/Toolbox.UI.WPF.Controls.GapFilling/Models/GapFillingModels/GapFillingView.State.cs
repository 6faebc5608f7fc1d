using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels
{
    /// <summary>
    /// The states of a view that the options follow: activated by an option, compared with another view.
    /// </summary>
    public abstract partial class GapFillingView
    {
        /// <summary>
        /// The view that shows an error instead of the state (a text).
        /// </summary>
        public static readonly EnGfStateViewTypes ErrorView = EnGfStateViewTypes.Text;

        /// <summary>
        /// The views that compare the state with another (their data are not the target's).
        /// </summary>
        public static readonly EnGfStateViewTypes ComparingDiagramView = EnGfStateViewTypes.ComparingDiagram;

        /// <summary>
        /// The view type for free lists, kept next to ErrorView and ComparingDiagramView so callers
        /// compare against a single set of constants.
        /// </summary>
        public static readonly EnGfStateViewTypes FreeListView = EnGfStateViewTypes.FreeList;

        /// <summary>
        /// IsActive and IsComparingView are computed from other state and raise no PropertyChanged
        /// of their own. Only IsActivated notifies here.
        /// </summary>
        private bool _isActivated;

        /// <summary>
        /// Gets or sets a value indicating whether an option has turned the view on (the groups of options wait until it is turned off).
        /// </summary>
        public bool IsActivated
        {
            get => _isActivated;
            // Notifies on every assignment, even when the value is unchanged.
            set { _isActivated = value; OnPropertyChanged(nameof(IsActivated)); }
        }

        /// <summary>
        /// Gets a value indicating whether the view is the one shown.
        /// </summary>
        public bool IsActive => IsSelected && IsNotHidden;

        /// <summary>
        /// Gets a value indicating whether the view compares two views.
        /// </summary>
        public bool IsComparingView => StateViews == EnGfStateViewTypes.ComparingDiagram;
    }
}
