// Stands in for the Toolbox server's SMILES interpreter module, which the client asks about a structure entered
// (whether it has stereo marks, whether it is a mixture). Register it as Toolbox.General.System.IToolboxSmilesIntepreter.
// The structure conversions it has no chemistry for throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.System;

namespace ToolboxServer
{
    public class ToolboxSmilesInterpreter : IToolboxSmilesIntepreter
    {
        public string Donator => "Toolbox server stand-in";

        public string Description => "Reads the marks of a SMILES: stereo (@, /, \\) and components (.)";

        public string Author => "Toolbox server stand-in";

        public string Version => "1";

        public event EventHandler<SmilesErrorEventArgs> Error;

        public bool ContainsStereo(string smiles) => smiles.IndexOfAny(new[] { '@', '/', '\\' }) >= 0;

        public bool IsStereoSmiles(string smiles) => ContainsStereo(smiles);

        public bool IsMixture(string smiles) => smiles.Contains('.');

        public IReadOnlyList<string> SmilesToMixture(string smiles) => smiles.Split('.', StringSplitOptions.RemoveEmptyEntries).ToList();

        public IReadOnlyList<(string, string, float?)> SmilesToMixtureWithQuantity(string smiles) =>
            SmilesToMixture(smiles).Select(s => (s, s, (float?)null)).ToList();

        public string Unify(string smiles) => smiles.Trim();

        public string UnifyTo2D(string smiles) => new string(Unify(smiles).Where(c => c != '@' && c != '/' && c != '\\').ToArray());

        public bool IsPolymer(string smiles) => throw new NotSupportedException("The stand-in does not read polymers.");

        public bool IsInorganic(string smiles) => throw new NotSupportedException("The stand-in does not classify structures.");

        public bool IsRadical(string smiles) => throw new NotSupportedException("The stand-in does not read radicals.");

        public int TotalCharge(string smiles) => throw new NotSupportedException("The stand-in does not compute charges.");

        public string ToKekuleForm(string smiles) => throw new NotSupportedException("The stand-in does not kekulize structures.");

        public string ToOasisKekuleForm(string smiles) => throw new NotSupportedException("The stand-in does not kekulize structures.");
    }
}
