using System.Collections.ObjectModel;
using System.Windows.Input;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.Ribbon
{
    public interface IRibbonExtraPanels
    {
        /// <summary>
        /// This property is write-only.
        /// </summary>
        string Copyright { set; }

        /// <summary>
        /// Only command is required; artwork, help topic and both tooltip parts default to null.
        /// </summary>
        void AddActionButton(ICommand command, string artworkKey = null, string helpTopic = null, DynamicString tooltipTitle = null, DynamicString tooltipText = null);

        ObservableCollection<object> ActionLabelsPanel { get; }
    }
}
