using System.Xml.Linq;

namespace RENDALOR.UI.WPF.Controls.Configuration.DescriptorsEditor
{
    /// <summary>
    /// Edits the configuration nodes of descriptors (shown by a configuration dialog).
    /// </summary>
    public class DescriptorOptionsEditor
    {
        public XElement[] RootXmlResource { get; set; } = new XElement[0];
    }
}
