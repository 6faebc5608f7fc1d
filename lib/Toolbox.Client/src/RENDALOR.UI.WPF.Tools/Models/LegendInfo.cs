namespace RENDALOR.UI.WPF.Tools.Models
{
    /// <summary>
    /// One entry of a <see cref="Legend"/>.
    /// </summary>
    public class LegendInfo
    {
        public LegendInfo(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
