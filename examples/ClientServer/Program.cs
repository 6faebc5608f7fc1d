// Looks chemicals up by CAS number through the server API facade of ClientServer (ToolboxClientServer, an
// IToolboxServer over the program's client) and prints, for each, its names, SMILES and data with their units.
// The client talks to the Toolbox server stand-in (stubs/ToolboxServer), registered as the program's start does.
// Usage: ClientServer <CAS> [<CAS> ...]   (50-00-0 or 50000)
using System;
using System.Linq;
using System.Threading;
using ClientServer;
using ClientServer.Server;
using Lamar;
using RENDALOR.StructureMap2;
using RENDALOR.Tools.IDNumbers;
using RENDALOR.UoM;
using RENDALOR.UoM.Interfaces;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: ClientServer <CAS> [<CAS> ...]");
    return 1;
}

var server = new global::ToolboxServer.ToolboxServer();
var registry = new ServiceRegistry();
registry.For<IFamilyGroup>().Use(FamilyGroup.Default);
registry.For<ISessionApi>().Use(server);
registry.For<IToolboxClient>().Use(new ToolboxClient(server));
StructureMapContainer.Container.Configure(registry);
ToolboxClientServer.InitializationDone = true;

var toolbox = new ToolboxClientServer();
var condition = new TaskCondition(StereoMode.AsItIs);
int notFound = 0;
foreach (var arg in args)
{
    if (!CasNumber.TryParse(arg, out long cas) || !CasNumber.Validate(cas) || cas > int.MaxValue)
    {
        Console.WriteLine($"{arg}: not a CAS number");
        notFound++;
        continue;
    }

    var chemicals = toolbox.SearchByCas(condition, (int)cas, null).ToList();
    if (chemicals.Count == 0)
    {
        Console.WriteLine($"{(CasNumber)cas}: not in the store");
        notFound++;
    }
    foreach (var chemical in chemicals)
    {
        Console.WriteLine($"{(CasNumber)cas}: {string.Join("; ", toolbox.GetNames(chemical, null))}");
        Console.WriteLine($"  SMILES  {toolbox.GetSmiles(chemical)}");
        foreach (var point in toolbox.GetAllData(chemical, CancellationToken.None, null))
        {
            Console.WriteLine($"  {string.Join(" / ", point.MetaData.RigidPath)}: {point.Data}");
        }
    }
}
return notFound == 0 ? 0 : 1;
