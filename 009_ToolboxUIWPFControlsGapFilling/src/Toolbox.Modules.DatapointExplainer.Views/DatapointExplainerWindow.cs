using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;

namespace Toolbox.Modules.DatapointExplainer.Views
{
    /// <summary>
    /// Shows the data of a chemical on the row of a state of the user interface (its results, one a line).
    /// </summary>
    public class DatapointExplainerWindow : Window
    {
        public DatapointExplainerWindow(ToolboxUiState state, IToolboxClient client)
        {
            var formatter = client?.GetResultFormatter();
            var results = state.ResultProducer == null || state.Chemical == null
                ? Enumerable.Empty<string>()
                : state.ResultProducer.GetResults(state.Chemical).Select(r => formatter == null ? r.ToString() : formatter.Format(new[] { r }, state.Chemical.RSmiles));
            Title = state.ResultProducer?.Caption;
            Content = new ListBox { ItemsSource = results.ToList(), Margin = new Thickness(5), MinWidth = 300, MinHeight = 150 };
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
