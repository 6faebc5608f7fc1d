using System.Linq;
using System.Threading;
using ClientServer;
using ClientServer.Server;
using Toolbox.Client;
using Toolbox.General;
using Toolbox.General.Server;

namespace Toolbox.Tests.ClientServer
{
    /// <summary>
    /// The server API facade over the program's client and the Toolbox server stand-in, registered by the program's
    /// start (<see cref="TheProgram.Start"/>), once the start is done; each test makes its own.
    /// </summary>
    public class ClientServerFixture
    {
        public ClientServerFixture()
        {
            // The client is registered and the flag set before the facade is constructed, so the
            // facade finds its client without waiting.
            Client = TheProgram.Start();
            ToolboxClientServer.InitializationDone = true;
            Toolbox = new ToolboxClientServer();
        }

        public ToolboxClient Client { get; }

        public ToolboxClientServer Toolbox { get; }

        public ICondition Condition { get; } = new TaskCondition(StereoMode.AsItIs);

        public CancellationToken Token => CancellationToken.None;

        /// <summary>
        /// The store's chemical of the CAS number.
        /// </summary>
        public IChem Chem(int cas) => Toolbox.SearchByCas(Condition, cas, null).Single();

        /// <summary>
        /// Endpoint paths are kept as one string with '#' between levels. For example, Fish splits
        /// into four levels, the last being "Fish".
        /// </summary>
        public static string[] Path(string path) => path.Split('#');
    }
}
