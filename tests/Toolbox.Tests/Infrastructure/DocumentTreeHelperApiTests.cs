using System;
using System.Linq;
using System.Threading.Tasks;
using Lamar;
using RENDALOR.StructureMap2;
using Toolbox.App.Services;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Events;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.Infrastructure.Helpers;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Xunit;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// Finding, focusing and creating chemical lists of the document tree (DocumentTreeHelperApi).
    /// </summary>
    [Collection(ServiceLocatorCollection.Name)]
    public class DocumentTreeHelperApiTests
    {
        [Fact]
        public async Task FocusChemList_SelectsTheListFoundInItsDocument()
        {
            var service = ProgramClientService();
            var document = await service.Client.CreateNewDocumentAsync("Search", StereoMode.IgnoreStereo);
            var list = await service.Client.SearchByCasAsync(document, 64175);
            var tree = Fake.Of<IDocumentTree>(out var treeFake);

            DocumentTreeHelperApi.FocusChemList(service, tree, new ListId(document.Id, list.Id));

            Assert.Contains(treeFake.Calls, c => c.Name == "set_SelectedChemicalList" && c.Args[0] == list);
        }

        /// <summary>
        /// The program's client service over a client of its own session on the server stand-in, as the service locator gives it
        /// </summary>
        private static IToolboxClientService ProgramClientService()
        {
            var registry = new ServiceRegistry();
            registry.For<IToolboxClient>().Use(new ToolboxClient(new ToolboxServer.ToolboxServer()));
            StructureMapContainer.Container.Configure(registry);
            var service = new ToolboxClientService();
            Locator.Install().Add<IToolboxClientService>(service);
            return service;
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(2, false)]
        public async Task AddListInNewDocument_CopiesTheChemicalsIntoANewDocument(int count, bool hasTarget)
        {
            var client = ProgramClientService().Client;
            var sourceDocument = await client.CreateNewDocumentAsync("Search", StereoMode.IgnoreStereo);
            var source = await client.SearchByNameAsync(sourceDocument, "ol", Toolbox.General.Server.SearchNameOptions.Contains);
            var chemicals = source.Take(count).ToList();

            await DocumentTreeHelperApi.AddListInNewDocument("Analogues", "Selected", ChemListType.WorkList, source, chemicals);

            var document = client.Documents.Last();
            Assert.Equal(("Analogues", StereoMode.IgnoreStereo), (((IChemicalList)document).Caption, document.StereoMode));
            var list = Assert.Single(document.ChildLists);
            Assert.Equal(("Selected", ChemListType.WorkList), (list.Caption, list.ListType));
            Assert.Equal(chemicals, list);
            Assert.Equal(hasTarget ? chemicals[0].Id : (Guid?)null, list.TargetChemical?.Id);
        }

        [Fact]
        public async Task AddList_WithoutChemicals_TakesAllOfTheSource()
        {
            var client = ProgramClientService().Client;
            var document = await client.CreateNewDocumentAsync("Search", StereoMode.IgnoreStereo);
            var source = await client.SearchByNameAsync(document, "ol", Toolbox.General.Server.SearchNameOptions.Contains);
            var added = new TaskCompletionSource<IChemicalList>();
            client.ListStateChanged += (_, e) => { if (e.Operation == ListOperation.Add) added.TrySetResult(e.ChemicalList); };

            DocumentTreeHelperApi.AddList("Sub list", ChemListType.WorkList, source, source);

            var list = await added.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(("Sub list", ChemListType.WorkList), (list.Caption, list.ListType));
            Assert.Same(source, list.Parent);
            Assert.Equal(source, list);
        }
    }
}
