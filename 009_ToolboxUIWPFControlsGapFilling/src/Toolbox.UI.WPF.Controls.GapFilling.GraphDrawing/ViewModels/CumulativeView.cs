namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels
{
    /// <summary>
    /// A drawn view of curves only (the cumulative frequency of the data).
    /// </summary>
    public class CumulativeView : ViewControl
    {
    }
}
