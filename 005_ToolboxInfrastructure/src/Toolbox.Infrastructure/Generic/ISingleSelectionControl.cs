using System.Collections.Generic;

namespace Toolbox.Infrastructure.Generic
{
	// for a control whos' Source is of type IEnumerable<object>
	// returns the item that is selected

	public interface ISingleSelectionControl : ISelectionControl
	{
		/// <summary>
		/// Returns one item from Source typed as object, so callers cast it.
		/// </summary>
		object GetSelectedItem();
	}
}
