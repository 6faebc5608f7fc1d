/*
 * A control that receives items and dialog options through setters only.
 */
using System.Collections.Generic;

namespace Toolbox.Infrastructure.Generic
{
	public interface ISelectionControl
	{
		IEnumerable<object> Source { set; }

		DialogOptions Options { set; }
	}
}
