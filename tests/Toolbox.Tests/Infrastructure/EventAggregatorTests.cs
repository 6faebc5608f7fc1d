using Prism.Events;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Infrastructure.Events;
using Xunit;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// 005's events go from the publishing module to the subscribing ones through the event aggregator.
    /// </summary>
    public class EventAggregatorTests
    {
        [Fact]
        public void SelectedChemicalListChanged_ReachesTheSubscriber()
        {
            IEventAggregator aggregator = new EventAggregator();
            IChemicalList list = new ChemicalList(null, null, false, new ChemicalRef[0]);
            IChemicalList received = null;
            aggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>().Subscribe(l => received = l, ThreadOption.UIThread);

            aggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>().Publish(list);

            Assert.Same(list, received);
        }
    }
}
