/*
 * A dialog given a selection control, title and options, then shown with a nullable bool result.
 */
namespace Toolbox.Infrastructure.Generic
{
	public interface ISelectionDialog
	{
		ISelectionControl SelectionControl { set; }
		string DialogTitle { set; }
		DialogOptions Options { set; }
		bool? ShowDialog();
	}
}
