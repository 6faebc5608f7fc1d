/*
 * A WPF menu item tagged with a workspace. Assigning the Developer workspace also sets a hammer
 * icon, while other values leave the icon unchanged.
 */
namespace Toolbox.Infrastructure
{
    public class ToolboxMenuItem : System.Windows.Controls.MenuItem
    {
        ToolboxWorkspace _workspace;
        public ToolboxWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                _workspace = value;
                if (_workspace == ToolboxWorkspace.Developer)
                    Icon = "🔨";
            }
        }
    }
}
