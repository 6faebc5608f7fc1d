/*
 * Starts the program and adds the input module's service registry to the shared StructureMap
 * container. It then asks the resolved endpoint-selection provider for the metadata keys and
 * values of the aquatic toxicity node, by node and by rigid path. Finally it asks for values
 * filtered by metadata that is already defined.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.StructureMap2;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree.Statistic;
using Toolbox.Infrastructure.EndpointSelection;
using Toolbox.Modules.Input.RegistryDSL;
using Toolbox.Modules.Input.Services;
using Xunit;

namespace Toolbox.Tests.Input
{
    /// <summary>
    /// The metadata of the endpoints that the endpoint selection's data provider, registered as the input module registers it,
    /// asks of the session.
    /// </summary>
    public class EndpointMetadataTests
    {
        [Fact]
        public async Task EndpointSelection_OffersTheMetadataOfTheData()
        {
            var client = TheProgram.Start();
            // Configure adds the registry's registrations so that ISelectEndpointDataProvider
            // resolves; the cast expects the concrete provider type.
            StructureMapContainer.Container.Configure(new InputModuleServiceRegistry());
            var provider = (SelectEndpointDataProvider)StructureMapContainer.Container.GetInstance<ISelectEndpointDataProvider>();
            // Find walks the endpoint tree by node names from the root down.
            var aquatic = (ITreeNodeEndpoint)client.StaticProducers.Find(new[] { "Ecotoxicological Information", "Aquatic Toxicity" });

            Assert.Equal(new[] { "Duration", "Test guideline" }, await provider.GetMetadataKeys(aquatic));
            // Among the LC50 data, one record has the guideline "OECD 203" and one has none, which
            // appears as an empty string.
            Assert.Equal(new[] { "OECD 203", "" }, provider.GetMetadataValues(aquatic, new List<string> { "LC50" }, "Test guideline"));
            Assert.Equal(new[] { "Duration", "Test guideline" }, await provider.GetMetaDataLabelsAsync(aquatic.RigidPath));

            var defined = new MetaDataCollection(new[] { new MetaDataTextValues("Test guideline", new[] { "OECD 105" }) }, Enumerable.Empty<MetaDataNumericalValues>());
            // With an empty rigid path and a defined text value, the result keeps "OECD 105" and
            // has no values for the undefined "Duration" key.
            var values = await provider.GetMetaDataValuesAsync(new RigidPath(""), defined, null, null);
            Assert.Equal(new[] { "OECD 105" }, values.GetTextValues("Test guideline"));
            Assert.Empty(values.GetTextValues("Duration"));
        }
    }
}
