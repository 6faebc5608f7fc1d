/*
 * The dialog turns the editor's XML nodes into text and back. When the data context becomes a
 * descriptor options editor, its nodes are joined into the text box, one per line. On OK the text
 * is wrapped in a Root element and parsed, and its top-level elements replace the editor's nodes.
 * Text that is not well-formed shows the parser's message and keeps the dialog open.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.UI.WPF.Controls.Configuration.DescriptorsEditor;

namespace RENDALOR.UI.WPF.Dialogs.Documents
{
    /// <summary>
    /// Shows the configuration nodes of its data context (a descriptor options editor) as text to edit, with OK and Cancel.
    /// </summary>
    public class ConfigurationDialog : Window
    {
        private readonly TextBox _text = new TextBox { AcceptsReturn = true, MinWidth = 400, MinHeight = 200, Margin = new Thickness(5) };

        public ConfigurationDialog()
        {
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) =>
            {
                if (DataContext is DescriptorOptionsEditor editor)
                {
                    try
                    {
                        // The single Root wrapper lets any number of top-level nodes parse as one
                        // document; e.g. "<A/><B/>" yields two nodes and empty text yields none.
                        editor.RootXmlResource = System.Xml.Linq.XElement.Parse("<Root>" + _text.Text + "</Root>").Elements().ToArray();
                    }
                    catch (System.Xml.XmlException exception)
                    {
                        MessageBox.Show(this, exception.Message, Title);
                        return;
                    }
                }

                // A data context that is not an editor is closed with a true result without
                // parsing anything.
                DialogResult = true;
            };
            DataContextChanged += (s, e) =>
                _text.Text = DataContext is DescriptorOptionsEditor editor ? string.Join("\n", editor.RootXmlResource.Select(n => n.ToString())) : string.Empty;
            Content = new DockPanel { Children = { ok, _text } };
            DockPanel.SetDock(ok, Dock.Bottom);
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
