using System.Collections.Generic;

namespace Toolbox.Infrastructure.Generic
{
	// for a control whos' Source is of type IEnumerable<object>
	// returns a list of key values that are selected

	public interface IMultiSelectionControl : ISelectionControl
	{
		/// <summary>
		/// Can return several items, unlike GetSelectedItem on the single selection control.
		/// </summary>
		System.Collections.Generic.IEnumerable<object> GetSelectedItems();
	}
}
