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
            var caption = new TextBox { Text = layout.QmrfData.Caption ?? string.Empty, Margin = new Thickness(5), MinWidth = 300 };
            caption.TextChanged += (s, e) => layout.QmrfData.Caption = caption.Text;
            var save = new Button { Content = "Save", IsDefault = true, Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 75 };
            save.Click += (s, e) => SaveRequested(this, System.EventArgs.Empty);
            Content = new StackPanel { Children = { caption, save } };
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// The user asked to save the model under the caption given.
        /// </summary>
        public event System.EventHandler SaveRequested = delegate { };

        public Wizard<ToolboxQsarEditorLayout> Wizard { get; }
    }
}
