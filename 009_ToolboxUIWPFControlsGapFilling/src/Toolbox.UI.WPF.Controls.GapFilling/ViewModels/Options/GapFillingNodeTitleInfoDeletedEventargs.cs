using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The title of a node of the options (a data source) was deleted.
    /// </summary>
    public class GapFillingNodeTitleInfoDeletedEventargs : EventArgs
    {
        public GapFillingNodeTitleInfoDeletedEventargs(string title)
        {
            Title = title;
        }

        /// <summary>
        /// The title that was deleted, exactly as it was passed to the constructor.
        /// </summary>
        public string Title { get; }
    }
}
