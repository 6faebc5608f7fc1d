using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General.Substance;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Modules.Input
{
    /// <summary>
    /// Helpers of the input jobs
    /// </summary>
    public static class InputExtensions
    {
        /// <summary>
        /// Writes the exception to the debug output, with what was being done
        /// </summary>
        public static void HandleInDebugMode(this Exception exception, string task, string step)
        {
            Debug.WriteLine($"{task} - {step}: {exception}");
        }

        /// <summary>
        /// The substance as the mixture editor shows it: its identity, and its constituents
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

        /// <summary>
        /// Asks the user for a chemical by the input method (the search dialog of the method) for the depiction cell of the
        /// data matrix; the first chemical chosen, or false when none was
        /// </summary>
        public static async Task<(bool, IChemical)> GetChemicalForDepictionContextSpecifiedInputMethod(this IDialogService dialogService,
            DM_DepictionCellContext context, InputMethod method)
        {
            var client = context.Document.OwnerClient;
            var document = context.Document;
            Task<UISearchResult> search = method switch
            {
                InputMethod.CAS => client.UICasSearchDialog?.Invoke(document),
                InputMethod.Name => client.UINameSearchDialog?.Invoke(document),
                InputMethod.SMILES => client.UISMILESSearchDialog?.Invoke(document),
                InputMethod.SMARTS => client.UISMARTSSearchDialog?.Invoke(document),
                InputMethod.Substance => client.UISubstanceSearchDialog?.Invoke(document, DefineSubstanceMode.Edit),
                InputMethod.Database => client.UiSelectSubstances?.Invoke(document, Toolbox.General.Substance.QA.SubstanceSourceType.Database),
                InputMethod.Inventory => client.UiSelectSubstances?.Invoke(document, Toolbox.General.Substance.QA.SubstanceSourceType.Inventory),
                InputMethod.MetaboliteDatabase => client.UiSelectSubstances?.Invoke(document, Toolbox.General.Substance.QA.SubstanceSourceType.MetaboliteDatabase),
                _ => null
            };
            var result = search == null ? null : await search;
            var chemical = result?.SelectedChemicals.FirstOrDefault();
            return (chemical != null, chemical == null ? null : new Chemical(result.ChemList, chemical));
        }
    }
}
