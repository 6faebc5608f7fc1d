using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations;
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
        private static IToolboxClientService ClientService(IToolboxClient client)
            => Fake.Of<IToolboxClientService>(("get_Client", client));

        [Fact]
        public void FocusChemList_SelectsTheListFoundInItsDocument()
        {
            var list = Fake.Of<IChemicalList>();
            var document = Fake.Of<IDocument>(out var documentFake);
            documentFake.Answers["FindListById"] = a => (int)a[0] == 5 ? list : null;
            var client = Fake.Of<IToolboxClient>(out var clientFake);
            clientFake.Answers["FindDocument"] = a => (int)a[0] == 2 ? document : null;
            var tree = Fake.Of<IDocumentTree>(out var treeFake);

            DocumentTreeHelperApi.FocusChemList(ClientService(client), tree, new ListId(2, 5));

            Assert.Contains(treeFake.Calls, c => c.Name == "set_SelectedChemicalList" && c.Args[0] == list);
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(2, false)]
        public async Task AddListInNewDocument_CopiesTheChemicalsIntoANewDocument(int count, bool hasTarget)
        {
            var chemicals = Enumerable.Range(0, count).Select(_ => new ChemicalRef(System.Guid.NewGuid())).ToList();
            var source = Fake.Of<IChemicalList>(("get_Id", 7), ("get_Document", Fake.Of<IDocument>(("get_StereoMode", StereoMode.IgnoreStereo))));
            var newDocument = Fake.Of<IDocument>(("get_Id", 12));
            var client = Fake.Of<IToolboxClient>(out var clientFake, ("CreateNewDocumentAsync", Task.FromResult(newDocument)));
            Locator.Install().Add(ClientService(client));

            await DocumentTreeHelperApi.AddListInNewDocument("Analogues", "Selected", ChemListType.WorkList, source, chemicals);

            var create = clientFake.Calls.Single(c => c.Name == "CreateNewDocumentAsync");
            Assert.Equal(new object[] { "Analogues", StereoMode.IgnoreStereo }, create.Args);
            var action = clientFake.Calls.Single(c => c.Name == "ExecuteSessionActionAsync");
            Assert.Equal("Creating list", action.Args[0]);
            Assert.Same(newDocument, action.Args[1]);
            Assert.Same(source, action.Args[2]);
            var parameters = Assert.IsType<SessionCreateSubListParameters>(action.Args[3]);
            Assert.Equal(("Selected", ChemListType.WorkList, 12, -1, 7, false),
                (parameters.ListName, parameters.ListType, parameters.DocumentId, parameters.ListId, parameters.SourceListId, parameters.IsTemporary));
            Assert.Same(chemicals, parameters.Chemicals);
            Assert.Same(hasTarget ? chemicals[0] : null, parameters.TargetChemical);
        }

        [Fact]
        public void AddList_WithoutChemicals_TakesAllOfTheSource()
        {
            var parent = Fake.Of<IChemicalList>();
            var source = Fake.Of<IChemicalList>();
            var client = Fake.Of<IToolboxClient>(out var clientFake);
            Locator.Install().Add(ClientService(client));

            DocumentTreeHelperApi.AddList("Sub list", ChemListType.WorkList, parent, source);

            var create = clientFake.Calls.Single(c => c.Name == "CreateSubListAsync");
            Assert.Equal(new object[] { "Sub list", ChemListType.WorkList, null }, create.Args.Take(3));
            Assert.Same(parent, create.Args[3]);
            Assert.Same(source, create.Args[4]);
            Assert.Same(source, create.Args[5]);
            Assert.Null(create.Args[6]);
        }
    }
}
