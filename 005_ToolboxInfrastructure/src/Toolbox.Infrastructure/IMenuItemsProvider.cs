/*
 * Provides menu items for a settable context, with an integer order.
 */
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure
{
	public interface IMenuItemsProvider<TContext>
	{
		TContext Context { get; set; }

		int Order { get; }

		IEnumerable<object> MenuItems { get; }
	}
}
