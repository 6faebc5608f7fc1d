// Stands in for the Toolbox server: a list multiplied by metabolism or by decomposition into its components. Under the
// list a parent list (of metabolites or of mixtures) holds the chemicals that give products and takes one child list for
// each, its target that chemical and its chemicals the products. The stand-in makes no tautomers.
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.ChemicalList;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private MultiplyStructureToListAPIResult Answer(MultiplyStructureToListAPIParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new MultiplyStructureToListAPIResult(), $"There is no list {parameters.ListId}.");
            }

            if (parameters.Options.Type == MultiplicationType.Tautomerism)
            {
                return Failed(new MultiplyStructureToListAPIResult(), "The Toolbox server stand-in makes no tautomers.");
            }

            if (parameters.Options.Type == MultiplicationType.Metabolism && Metabolites(parameters.Options.Simulator, Store.Chemicals[0]) == null)
            {
                return Failed(new MultiplyStructureToListAPIResult(), $"There is no metabolism simulator {parameters.Options.Simulator}.");
            }

            var products = list.Chemicals.Select(c => FindChemical(c.Id)).Where(c => c != null)
                .Select(c => (Chemical: c, Products: Products(c, parameters.Options)))
                .Where(p => p.Products.Count > 0).ToList();
            if (products.Count == 0)
            {
                return new MultiplyStructureToListAPIResult();
            }

            var document = _documents[parameters.DocumentId];
            var metabolism = parameters.Options.Type == MultiplicationType.Metabolism;
            var kind = metabolism ? "Metabolites" : "Components";
            var parent = AddList(document, list.Id, $"{kind} of {list.Caption}", metabolism ? ChemListType.Metabolites : ChemListType.MixtureList,
                products.Select(p => new ChemicalRef(p.Chemical.Id)));
            var children = products.Select(p =>
            {
                var child = AddList(document, parent.Id, $"{kind} of {p.Chemical.Names.FirstOrDefault() ?? p.Chemical.Smiles}", ChemListType.WorkList, p.Products);
                child.TargetChemical = new ChemicalRef(p.Chemical.Id);
                return child.Id;
            }).ToList();
            return new MultiplyStructureToListAPIResult { ResultListId = parent.Id, ChildListsIds = children };
        }

        /// <summary>
        /// The chemicals the simulator makes of the chemical, or the components of a chemical written as a mixture (SMILES parts).
        /// </summary>
        private List<ChemicalRef> Products(StoreChemical chemical, ListMultiplicationOptions options)
        {
            var products = options.Type == MultiplicationType.Metabolism
                ? Metabolites(options.Simulator, chemical)
                : chemical.Smiles.Contains('.') ? chemical.Smiles.Split('.').Select(s => ChemicalOf(Molecule.Parse(s))).ToList() : new List<StoreChemical>();
            return products.Distinct().Select(p => new ChemicalRef(p.Id)).ToList();
        }
    }
}
