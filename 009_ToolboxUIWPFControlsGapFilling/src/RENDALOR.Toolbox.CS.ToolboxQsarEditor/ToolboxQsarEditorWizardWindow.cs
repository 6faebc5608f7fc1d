using System.Windows;
using System.Windows.Controls;
using RENDALOR.Controls.Wizard;
using RENDALOR.Toolbox.CS.Declarations.Qsars.Layout;

namespace RENDALOR.Toolbox.CS.ToolboxQsarEditor
{
    /// <summary>
    /// The window where the user names a QSAR model before it is saved.
    /// </summary>
    public class ToolboxQsarEditorWizardWindow : Window
    {
        public ToolboxQsarEditorWizardWindow(ToolboxQsarEditorLayout layout)
        {
            Wizard = new Wizard<ToolboxQsarEditorLayout>(layout);
            Title = "QSAR";
            var caption = new TextBox { Text = layout.QmrfData.Caption ?? string.Empty, Margin = new Thickness(5) };
            caption.TextChanged += (s, e) => layout.QmrfData.Caption = caption.Text;
            Content = caption;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        public Wizard<ToolboxQsarEditorLayout> Wizard { get; }
    }
}
