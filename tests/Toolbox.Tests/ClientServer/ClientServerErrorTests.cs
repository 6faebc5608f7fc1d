using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ClientServer;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.ExtraAction;
using Toolbox.General.Plugin;
using Xunit;

namespace Toolbox.Tests.ClientServer
{
    /// <summary>
    /// What the facade does with a call the server cannot answer, and its wait for the program's start.
    /// </summary>
    [Collection(ClientServerCollection.Name)]
    public class ClientServerErrorTests
    {
        private readonly ClientServerFixture _f;
        private readonly ToolboxClientServer _toolbox;

        public ClientServerErrorTests(ClientServerFixture fixture)
        {
            _f = fixture;
            _toolbox = fixture.Toolbox;
        }

        [Fact]
        public void FailedCall_ItsMessageIsPassedOnWhereTheResultHasOne()
        {
            var search = _toolbox.SearchBySmarts(_f.Condition, "C1CC", null);
            Assert.False(search.Result);
            Assert.Equal("The SMILES C1CC has a branch or a ring that is not closed.", search.Message);

            Assert.Null(_toolbox.CreateChem("CC(C", null, out string problem));
            Assert.Equal("The SMILES CC(C has a branch or a ring that is not closed.", problem);

            Assert.Null(_toolbox.GetSmiles(new TaskChem(Guid.NewGuid())));
        }

        [Fact]
        public void FailedCall_WithoutAMessageField_GivesNoResult()
        {
            var calculator = _toolbox.GetCalculators(false).Single(c => c.Unit.Unit == "mg/L");
            var chloroform = _toolbox.CreateChem("ClC(Cl)Cl", null, out _);
            Assert.Null(_toolbox.Calculate(calculator, chloroform, _f.Token, null));
            Assert.Null(_toolbox.GetData(new TaskChem(Guid.NewGuid()), new Toolbox.General.EndpointTree.Designation(), _f.Token, null));

            var extraAction = new ExtraActionInfo(calculator.Guid, "Options", Guid.NewGuid(), default(ToolboxPluginBindingTarget), false, null, false, null);
            Assert.Null(_toolbox.ExecuteExtraAction(calculator.Guid, 0, null, _f.Chem(50000), extraAction, _f.Token, null));
        }

        [Fact]
        public void AllData_AndInventories_AreAskedForWhatTheyName()
        {
            Assert.Equal(3, _toolbox.GetAllData(_f.Chem(71432), _f.Token, null).Count());
            var sources = _toolbox.GetSources().ToList();
            Assert.Equal(sources[0].Name, ((ToolboxObjectInfo)_toolbox.GetDatabases().Single()).Caption);
            Assert.Equal(sources[1].Name, ((ToolboxObjectInfo)_toolbox.GetInventories().Single()).Caption);
        }

        [Fact]
        public void ClientIsTakenOnceTheProgramsStartIsDone()
        {
            ToolboxClientServer.InitializationDone = false;
            var toolbox = new ToolboxClientServer();
            var watch = Stopwatch.StartNew();
            Task.Delay(300).ContinueWith(_ => ToolboxClientServer.InitializationDone = true);

            Assert.NotNull(toolbox.FormatOptions);
            Assert.True(watch.ElapsedMilliseconds >= 250);
        }
    }
}
