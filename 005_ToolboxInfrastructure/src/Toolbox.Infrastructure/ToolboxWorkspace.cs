/*
 * Workspaces, declared as a flags enum, where User is 0 and Developer is 1.
 */
using System;

namespace Toolbox.Infrastructure
{
	[Flags]
	public enum ToolboxWorkspace
	{
		User,
		Developer
	}
}
