/*
 * Interface modes; IShell.CurrentUIMode reports one, with Indeterminate as the zero value.
 */
namespace Toolbox.Infrastructure
{
	public enum ToolboxUIModes
	{
        Indeterminate,
		Simplified,
		Complicated,
		FreeDesktopWin
	}
}
