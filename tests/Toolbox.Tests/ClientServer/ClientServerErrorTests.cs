/*
 * Runs the server API facade against calls the server cannot answer, and against its wait for the
 * program's start. Each test gets a new ClientServerFixture, which starts the program, marks the
 * start done and builds the facade. Failures show up in two ways. A result with a message, or an
 * out parameter, carries the server's text, while other members just return null. The last test
 * clears the start flag itself and runs the start on another thread, so the facade's first read
 * has to wait for it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ClientServer;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client;
using Toolbox.General.ExtraAction;
using Toolbox.General.Plugin;
using Xunit;

namespace Toolbox.Tests.ClientServer
{
    /// <summary>
    /// What the facade does with a call the server cannot answer, and its wait for the program's start.
    /// </summary>
    public class ClientServerErrorTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test also gets its own
        /// program start and its own facade.
        /// </summary>
        private readonly ClientServerFixture _fixture = new ClientServerFixture();
        private readonly ToolboxClientServer _toolbox;

        public ClientServerErrorTests()
        {
            _toolbox = _fixture.Toolbox;
        }

        [Fact]
        public void FailedCall_ItsMessageIsPassedOnWhereTheResultHasOne()
        {
            // "C1CC" leaves ring bond 1 open. The search still returns a result object: its Result
            // is false and its Message carries the server's text.
            var search = _toolbox.SearchBySmarts(_fixture.Condition, "C1CC", null);
            Assert.False(search.Result);
            Assert.Equal("The SMILES C1CC has a branch or a ring that is not closed.", search.Message);

            // CreateChem reports the same kind of failure through its out parameter and returns
            // null. Here "CC(C" leaves a branch open.
            Assert.Null(_toolbox.CreateChem("CC(C", null, out string problem));
            Assert.Equal("The SMILES CC(C has a branch or a ring that is not closed.", problem);

            // A TaskChem built on a new random Guid names no chemical, and GetSmiles has no
            // message to carry, so it gives null.
            Assert.Null(_toolbox.GetSmiles(new TaskChem(Guid.NewGuid())));
        }

        [Fact]
        public void FailedCall_WithoutAMessageField_GivesNoResult()
        {
            // Single throws unless exactly one calculator reports mg/L.
            var calculator = _toolbox.GetCalculators(false).Single(c => c.Unit.Unit == "mg/L");
            var chloroform = _toolbox.CreateChem("ClC(Cl)Cl", null, out _);
            Assert.Null(_toolbox.Calculate(calculator, chloroform, _fixture.Token, null));
            Assert.Null(_toolbox.GetData(new TaskChem(Guid.NewGuid()), new Toolbox.General.EndpointTree.Designation(), _fixture.Token, null));

            // The action is keyed to the calculator's Guid and a fresh random Guid. The call fails
            // and, with no message field, comes back as null.
            var extraAction = new ExtraActionInfo(calculator.Guid, "Options", Guid.NewGuid(), default(ToolboxPluginBindingTarget), false, null, false, null);
            Assert.Null(_toolbox.ExecuteExtraAction(calculator.Guid, 0, null, _fixture.Chem(50000), extraAction, _fixture.Token, null));
        }

        [Fact]
        public void AllData_AndInventories_AreAskedForWhatTheyName()
        {
            Assert.Equal(3, _toolbox.GetAllData(_fixture.Chem(71432), _fixture.Token, null).Count());
            var sources = _toolbox.GetSources().ToList();
            // Sources come in the order database, then inventory. GetDatabases and GetInventories
            // each return one object, captioned with the matching source's name.
            Assert.Equal(sources[0].Name, ((ToolboxObjectInfo)_toolbox.GetDatabases().Single()).Caption);
            Assert.Equal(sources[1].Name, ((ToolboxObjectInfo)_toolbox.GetInventories().Single()).Caption);
        }

        [Fact]
        public void ClientIsTakenOnceTheProgramsStartIsDone()
        {
            // This undoes the fixture's InitializationDone = true, so the facade built next must
            // wait for the start below.
            ToolboxClientServer.InitializationDone = false;
            var toolbox = new ToolboxClientServer();
            var reader = Thread.CurrentThread;
            var taken = false;
            ToolboxClient client = null;

            // the start registers its client and says it is done once the facade waits (or has taken the one registered before)
            var start = Task.Run(() =>
            {
                // The start waits until the test thread is blocked in a wait, or until the facade
                // has already taken a client. Either way the start runs while the facade is
                // waiting.
                SpinWait.SpinUntil(() => Volatile.Read(ref taken) || reader.ThreadState.HasFlag(ThreadState.WaitSleepJoin));
                client = TheProgram.Start();
                ToolboxClientServer.InitializationDone = true;
            });
            // Reading FormatOptions is the facade's first use. It blocks until InitializationDone
            // is true, then reads the options of the client it took.
            var options = toolbox.FormatOptions;
            // The volatile write lets the spinning task see the flag when the read returned
            // without blocking.
            Volatile.Write(ref taken, true);
            start.Wait();

            // The same instance shows the options come from the client that this start registered.
            Assert.Same(client.ClientOptions.FormatOptions, options);
        }
    }
}
