/*
 * Top-level option categories, from main and modules to endpoint relevancy.
 */
namespace Toolbox.Infrastructure
{
	public enum ToolboxOptionRoot
	{
		Main,
		Modules,
		Profiling,
		GapFilling,
		Reports,
		Others,
        Interface,
        Endpoint,
        EndpointRelevancy
    }
}
