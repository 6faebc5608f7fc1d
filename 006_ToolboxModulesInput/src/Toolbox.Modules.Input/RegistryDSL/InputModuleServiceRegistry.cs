/*
 * Maps the input module's data query and endpoint selection interfaces to their concrete classes
 * for the Lamar container.
 */
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.EndpointSelection;
using Toolbox.Modules.Input.Services;
using RENDALOR.Queries.Definitions.DataQuery.Services;

namespace Toolbox.Modules.Input.RegistryDSL
{
    public class InputModuleServiceRegistry : Lamar.ServiceRegistry
    {
        public InputModuleServiceRegistry()
        {
            For<IDataQueryService>().Use<ToolboxDataQueryService>();

            For<ISelectEndpointDataProvider>().Use<SelectEndpointDataProvider>();
            // These are separate transient registrations, so resolving each interface creates its
            // own SelectEndpointDataProvider instance rather than sharing one.
            For<IPredefinedEndpointTreeCacheWrapper>().Use<SelectEndpointDataProvider>();
        }
    }
}
