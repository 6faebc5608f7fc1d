using System;
using System.Diagnostics;
using System.Linq;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using Toolbox.General.Substance;

namespace Toolbox.Modules.Input
{
    /// <summary>
    /// Helpers of the input commands.
    /// </summary>
    public static class InputExtensions
    {
        /// <summary>
        /// Writes the exception to the debug output, with what was being done.
        /// </summary>
        public static void HandleInDebugMode(this Exception exception, string task, string step)
        {
            Debug.WriteLine($"{task} - {step}: {exception}");
        }

        /// <summary>
        /// The substance as the mixture editor shows it: its identity, and its constituents.
        /// </summary>
        public static Mixture ToMixture(this SubstanceInfo substance)
        {
            var mixture = new Mixture { Cas = (long)substance.Cas, Name = substance.AllNames.FirstOrDefault(), Smiles = substance.Smiles };
            mixture.Synonyms.AddRange(substance.AllNames.Skip(1));
            foreach (var constituent in substance.Composition?.Constituents ?? Enumerable.Empty<Toolbox.General.Substance.Connectivity.CompositionRecord<AbstractSubstance<string, string>, string>>())
            {
                mixture.Constituents.Add(new MixtureComponent
                {
                    Smiles = constituent.Component.StructureAsSmiles,
                    TypicalValue = constituent.TypicalValue,
                    TypicalUnit = constituent.UnitTypical,
                    MinValue = constituent.Min,
                    MaxValue = constituent.Max,
                    Unit = constituent.UnitReal
                });
            }
            return mixture;
        }
    }
}
