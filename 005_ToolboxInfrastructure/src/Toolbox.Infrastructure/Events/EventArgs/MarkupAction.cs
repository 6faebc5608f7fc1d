/*
 * Lists markup operations on rows and chemicals, including batch and clear.
 */
using System;

namespace Toolbox.Infrastructure.Events.EventArgs
{
	public enum MarkupAction
	{
		MarkRow,
		MarkChemicals,
		ClearMarkups,
		BatchMarkRows,
		BatchUnmarkRows,
	}
}
