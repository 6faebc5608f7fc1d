/*
 * Shows about information for a toolbox object and returns a bool result.
 */
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure.Generic
{
	public interface IAboutVisualizer
	{
		bool ShowAbout(IToolboxObjectInfo objectInfo);
	}
}
