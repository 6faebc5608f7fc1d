// Stands in for the Toolbox server: the input calls - searches by structure, substructure, identifier, substance and
// query, reading records of a file, opening data sources, editing the lists of a document (delete, rename, add,
// restore) and the target endpoint of a list. Each answer is computed from the call's input and the chemical store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.SearchQuery.IUCLID.Identifiers;
using RENDALOR.SearchTree;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.ChemicalList;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        #region Search Methods

        /// <summary>
        /// The chemicals of the structure searched; when stereo is accounted for, their stereo marks (@, /, \) must also be the searched SMILES's.
        /// </summary>
        private SessionSmilesSearchResult Answer(SessionSmilesSearchParameters parameters)
        {
            if (!_documents.ContainsKey(parameters.DocumentId))
            {
                return Failed(new SessionSmilesSearchResult(), $"There is no document {parameters.DocumentId}.");
            }

            // a text that is not a SMILES fails the call, saying what is wrong in it
            var searched = Molecule.Parse(parameters.Smiles.Trim());
            string Stereo(string smiles) => Regex.Replace(smiles, @"[^@/\\]", "");
            return new SessionSmilesSearchResult
            {
                ChemicalList = Refs(Store.Chemicals.Where(c => SameStructure(MoleculeOf(c), searched) && (parameters.IgnoreStereo || Stereo(c.Smiles) == Stereo(parameters.Smiles))))
            };
        }

        /// <summary>
        /// The chemicals that hold the substructure (a SMARTS written as a SMILES fragment).
        /// </summary>
        private SessionSmartsSearchResult Answer(SessionSmartsSearchRequest parameters)
        {
            if (!_documents.ContainsKey(parameters.DocumentId))
            {
                return Failed(new SessionSmartsSearchResult(), $"There is no document {parameters.DocumentId}.");
            }

            var query = Molecule.Parse(parameters.Smarts.Trim());
            var found = Store.Chemicals.Where(c => Holds(MoleculeOf(c), query)).ToList();
            return new SessionSmartsSearchResult
            {
                SearchQuery = parameters.Smarts,
                ChemicalList = Refs(found),
                ChemicalStatuses = found.Select((c, i) => new ChemicalStatus { IndexInChemList = i, IndexInFile = i, DiscoverMethod = ChemicalDiscoverMethod.Read }).ToList()
            };
        }

        /// <summary>
        /// The chemicals having the identifier (an identifier of the store, or an IUCLID id of the type, or of any type).
        /// </summary>
        private SessionSearchResult Answer(SessionCustomIdSearchParameters parameters)
        {
            var tables = parameters.AnyIdType
                ? Store.IuclidIds.Values
                : Store.Identifiers.Concat(Store.IuclidIds).Where(t => t.Key == parameters.IdName).Select(t => t.Value);
            var cas = tables.SelectMany(t => t).Where(e => string.Equals(e.Value, parameters.IdValue?.Trim(), StringComparison.OrdinalIgnoreCase)).Select(e => e.Key).ToHashSet();
            return SearchResult(parameters.DocumentId, $"{parameters.IdName}: {parameters.IdValue}", ChemListType.UserSelection, Store.Chemicals.Where(c => cas.Contains(c.Cas)));
        }

        private SessionGetIdentifiersResult Answer(SessionGetIdentifiersParameters parameters)
        {
            return new SessionGetIdentifiersResult { Identifiers = Store.Identifiers.Keys.ToList() };
        }

        /// <summary>
        /// The chemicals that are the substance: its own CAS number or SMILES, or those of its constituents.
        /// </summary>
        private SessionInputSubstanceSearchResult Answer(SessionInputSubstanceSearchParameter parameters)
        {
            if (!_documents.ContainsKey(parameters.DocumentId))
            {
                return Failed(new SessionInputSubstanceSearchResult(), $"There is no document {parameters.DocumentId}.");
            }

            var substances = new List<BaseSubstance> { parameters.Substance };
            if (parameters.Substance.Composition != null)
            {
                substances.AddRange(parameters.Substance.Composition.AllComponents.Select(c => (BaseSubstance)c.Component));
            }

            var found = Store.Chemicals.Where(c => substances.Any(s => IsSubstance(c, s))).ToList();
            return new SessionInputSubstanceSearchResult { ChemicalList = Refs(found) };
        }

        private static bool IsSubstance(StoreChemical chemical, BaseSubstance substance) =>
            ((long)substance.Cas != 0 && chemical.Cas == (long)substance.Cas)
            || (!string.IsNullOrEmpty(substance.StructureAsSmiles) && chemical.Smiles == substance.StructureAsSmiles.Trim());

        /// <summary>
        /// What is wrong with the quantities of the composition: a minimum above its maximum, a typical value out of its range,
        /// or typical percentages adding up to more than 100.
        /// </summary>
        private ValidateInputSubstanceQuantitiesAPIResult Answer(ValidateInputSubstanceQuantitiesAPIParameters parameters)
        {
            var report = new List<string>();
            var components = parameters.Substance.Composition?.AllComponents.ToList() ?? new List<Toolbox.General.Substance.Connectivity.CompositionRecord<AbstractSubstance<string, string>, string>>();
            foreach (var component in components)
            {
                var name = component.Component.StructureAsSmiles;
                if (component.Min > component.Max)
                {
                    report.Add($"{name}: the minimum {component.Min} is above the maximum {component.Max}.");
                }

                if (component.TypicalValue < component.Min || component.TypicalValue > component.Max)
                {
                    report.Add($"{name}: the typical value {component.TypicalValue} is out of the range {component.Min} - {component.Max}.");
                }
            }
            var typicalPercent = components.Where(c => c.UnitTypical == "%").Sum(c => c.TypicalValue ?? 0);
            if (typicalPercent > 100)
            {
                report.Add($"The typical percentages add up to {typicalPercent.ToString(CultureInfo.InvariantCulture)} %.");
            }

            return new ValidateInputSubstanceQuantitiesAPIResult { Report = string.Join(Environment.NewLine, report) };
        }

        /// <summary>
        /// Matches each record (a CAS number, a name or a SMILES) with the store's chemicals; the chemicals found go into a list.
        /// </summary>
        private SessionReadChemicalsResult Answer(SessionReadChemicalsParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionReadChemicalsResult(), $"There is no document {parameters.DocumentId}.");
            }

            var found = new List<StoreChemical>();
            var statuses = new List<ChemicalStatus>();
            var notFound = new List<string>();
            for (int i = 0; i < parameters.Records.Count; i++)
            {
                var record = parameters.Records[i];
                var matches = Store.Chemicals.Where(c => RecordMatches(c, record)).ToList();
                if (matches.Count == 0)
                {
                    notFound.Add(record);
                }

                foreach (var match in matches)
                {
                    statuses.Add(new ChemicalStatus { IndexInFile = i, IndexInChemList = found.Count, DiscoverMethod = ChemicalDiscoverMethod.Read });
                    found.Add(match);
                }
            }

            var result = new SessionReadChemicalsResult { ChemicalList = Refs(found), ChemicalStatuses = statuses, NotFound = notFound };
            if (found.Count > 0)
            {
                result.ResultListId = AddList(document, document.Root.Id, parameters.Caption, ChemListType.File, result.ChemicalList).Id;
            }

            result.Message = $"{parameters.Caption}: {found.Count} chemical(s) found, {notFound.Count} record(s) not found.";
            return result;
        }

        private static bool RecordMatches(StoreChemical chemical, string record) =>
            (CasNumber.TryParse(record, out var cas) && chemical.Cas == cas)
            || chemical.Smiles == record
            || chemical.Names.Any(n => string.Equals(n, record, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Runs the query graph over the store's chemicals (or over the chemicals of a list): a substance query matches its
        /// identifiers, a data query the chemicals having data at its endpoint paths, an "and" node what all its parents found;
        /// a query of IUCLID endpoint study records matches none (the store holds no study records), an empty query all.
        /// </summary>
        private SessionQuerySearchResult Answer(SessionQuerySearchParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionQuerySearchResult(), $"There is no document {parameters.DocumentId}.");
            }

            IEnumerable<StoreChemical> searched = Store.Chemicals;
            if (parameters.ListId >= 0)
            {
                var list = document.Lists.FirstOrDefault(l => l.Id == parameters.ListId);
                if (list == null)
                {
                    return Failed(new SessionQuerySearchResult(), $"The document has no list {parameters.ListId}.");
                }

                searched = list.Chemicals.Select(c => Store.Find(c.Id)).Where(c => c != null);
            }

            var found = searched.Where(c => Matches(parameters.Search.Scheme, c)).ToList();
            var dataPaths = DataPaths(parameters.Search.Scheme).ToList();
            var dataCounts = found.Select(c => Store.Endpoints.Where(e => dataPaths.Any(p => e.Path.Take(p.Count).SequenceEqual(p)))
                .Sum(e => c.Data.TryGetValue(e.Key, out var values) ? values.Count : 0)).ToList();

            var result = new SessionQuerySearchResult { DataPointCount = dataCounts.Sum(), ChemicalsWithData = dataCounts.Count(n => n > 0) };
            var answer = SearchResult(parameters.DocumentId, parameters.Caption, ChemListType.UserSelection, found);
            result.ResultListId = answer.ResultListId;
            result.ChemicalList = answer.ChemicalList;
            result.Message = answer.Message;
            return result;
        }

        private bool Matches(SearchNode node, StoreChemical chemical) => node switch
        {
            null or QueryNode { Query: null } => true,
            AndNode and => and.Parents.All(p => Matches(p, chemical)),
            QueryNode { Query: RENDALOR.SearchQueries.IUCLIDEndpoint.SearchQueryIUCLIDEndpoint } => false,
            QueryNode { Query: SearchQueryIUCLID query } => MatchesSubstance(query.Substance, chemical),
            QueryNode { Query: DataPointQuery query } => Paths(query.DataPath, new List<string>()).Any(p => HasData(chemical, p)),
            _ => throw new NotSupportedException($"The search node {node?.GetType().Name} is not handled.")
        };

        private bool MatchesSubstance(SearchSubstance substance, StoreChemical chemical) =>
            substance?.SubstanceIdentifiers?.Identifiers.All(identifier => identifier switch
            {
                CasIdentifier cas => chemical.Cas == cas.Cas,
                ECIdentifier ec => chemical.Ec == ec.EC,
                NamesIdentifier names => names.Names.Any(n => chemical.Names.Any(cn => cn.Contains(n, StringComparison.OrdinalIgnoreCase))),
                SmilesIdentifier smiles => smiles.IsSubfragmentSearch ? Holds(MoleculeOf(chemical), Molecule.Parse(smiles.Smiles)) : SameStructure(MoleculeOf(chemical), Molecule.Parse(smiles.Smiles)),
                _ => true
            }) ?? true;

        private IEnumerable<IReadOnlyList<string>> DataPaths(SearchNode node) => node switch
        {
            null => Enumerable.Empty<IReadOnlyList<string>>(),
            QueryNode { Query: DataPointQuery query } => Paths(query.DataPath, new List<string>()),
            _ => node.Parents.SelectMany(DataPaths)
        };

        /// <summary>
        /// The paths from the roots of the path tree to its leaves.
        /// </summary>
        private static IEnumerable<IReadOnlyList<string>> Paths(IEnumerable<PathTreeNode> nodes, List<string> prefix) =>
            nodes.SelectMany(n => n.Children.Count == 0
                ? new[] { (IReadOnlyList<string>)prefix.Append(n.Name).ToList() }
                : Paths(n.Children, prefix.Append(n.Name).ToList()));

        private bool HasData(StoreChemical chemical, IReadOnlyList<string> path) =>
            Store.Endpoints.Any(e => e.Path.Take(path.Count).SequenceEqual(path) && chemical.Data.ContainsKey(e.Key));

        #endregion

        #region Data Source Methods

        /// <summary>
        /// All chemicals of the database (the whole store), of the inventory or of the metabolite database.
        /// </summary>
        private SessionSearchResult Answer(SessionOpenSourceParameters parameters)
        {
            var chemicals = SourceChemicals(parameters.SourceName, parameters.SourceType);
            if (chemicals == null)
            {
                return Failed(new SessionSearchResult(), $"There is no {parameters.SourceType} {parameters.SourceName}.");
            }

            if (!parameters.AddToDocument)
            {
                return new SessionSearchResult { ChemicalList = Refs(chemicals), Message = parameters.SourceName };
            }

            return SearchResult(parameters.DocumentId, parameters.SourceName, ChemListType.UserSelection, chemicals);
        }

        private IReadOnlyList<StoreChemical> SourceChemicals(string sourceName, SubstanceSourceType sourceType)
        {
            if (sourceType == SubstanceSourceType.Database && sourceName == Store.Database)
            {
                return Store.Chemicals;
            }

            if (sourceType == SubstanceSourceType.Inventory && sourceName == Store.Inventory)
            {
                return Store.Chemicals.Where(c => Store.InventoryCas.Contains(c.Cas)).ToList();
            }

            if (sourceType == SubstanceSourceType.MetaboliteDatabase && sourceName == Store.MetaboliteDatabase)
            {
                return Store.Chemicals.Where(c => Store.MetaboliteDatabaseCas.Contains(c.Cas)).ToList();
            }

            return null;
        }

        /// <summary>
        /// A database directory is known when its name is one of the store's sources.
        /// </summary>
        private SessionOpenDatabaseResult Answer(SessionOpenDatabaseParameters parameters)
        {
            var name = System.IO.Path.GetFileName(parameters.Directory?.TrimEnd('\\', '/'));
            var known = new[] { Store.Database, Store.Inventory, Store.MetaboliteDatabase }.FirstOrDefault(s => s == name);
            return known == null
                ? Failed(new SessionOpenDatabaseResult(), $"There is no database in {parameters.Directory}.")
                : new SessionOpenDatabaseResult { Caption = known };
        }

        private GetChemicalSourcesResult Answer(GetChemicalSourcesParameters parameters)
        {
            var chemical = Store.Find(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetChemicalSourcesResult(), $"There is no chemical {parameters.Chemical.Id}.");
            }

            return new GetChemicalSourcesResult { Sources = SourcesOf(chemical) };
        }

        private List<string> SourcesOf(StoreChemical chemical)
        {
            return new[] { (Store.Database, SubstanceSourceType.Database), (Store.Inventory, SubstanceSourceType.Inventory), (Store.MetaboliteDatabase, SubstanceSourceType.MetaboliteDatabase) }
                .Where(s => SourceChemicals(s.Item1, s.Item2).Contains(chemical)).Select(s => s.Item1).ToList();
        }

        /// <summary>
        /// The CAS number, names, SMILES or sources of a chemical; the CAS-SMILES relation is "High" for the store's own pairs.
        /// </summary>
        private GetChemicalIdentityResult Answer(GetChemicalIdentityParameters parameters)
        {
            var chemical = Store.Find(parameters.ChemicalId);
            if (chemical == null)
            {
                return Failed(new GetChemicalIdentityResult(), $"There is no chemical {parameters.ChemicalId}.");
            }

            return new GetChemicalIdentityResult
            {
                Values = parameters.Kind switch
                {
                    "Cas" => new[] { ((CasNumber)chemical.Cas).ToString() },
                    "Name" => chemical.Names,
                    "Smiles" => new[] { chemical.Smiles },
                    "CasSmilesRelation" => new[] { "High" },
                    "Sources" => SourcesOf(chemical),
                    _ => Array.Empty<string>()
                }
            };
        }

        #endregion

        #region List Methods

        private SessionDeleteListResult Answer(SessionDeleteListParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionDeleteListResult(), $"There is no document {parameters.DocumentId}.");
            }

            var removed = new HashSet<int> { parameters.ListId };
            foreach (var list in document.Lists.ToList())
            {
                if (removed.Contains(list.Id) || removed.Contains(list.ParentId))
                {
                    removed.Add(list.Id);
                    document.Lists.Remove(list);
                }
            }
            return new SessionDeleteListResult();
        }

        private SessionRenameListResult Answer(SessionRenameListParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionRenameListResult(), $"There is no document {parameters.DocumentId}.");
            }

            var list = parameters.ListId < 0 || parameters.ListId == document.Root.Id ? document.Root : document.Lists.FirstOrDefault(l => l.Id == parameters.ListId);
            if (list == null)
            {
                return Failed(new SessionRenameListResult(), $"The document has no list {parameters.ListId}.");
            }

            list.Caption = parameters.Caption;
            return new SessionRenameListResult();
        }

        private SessionAddToListResult Answer(SessionAddToListParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionAddToListResult(), $"There is no document {parameters.DocumentId}.");
            }

            var list = document.Lists.FirstOrDefault(l => l.Id == parameters.ListId);
            if (list == null)
            {
                return Failed(new SessionAddToListResult(), $"The document has no list {parameters.ListId}.");
            }

            list.Chemicals = list.Chemicals.Concat(parameters.Chemicals.Where(c => !list.Chemicals.Contains(c))).ToList();
            return new SessionAddToListResult();
        }

        /// <summary>
        /// Makes the document's lists those given, with their targets and comment rows; chemicals the store does not know are left out and reported.
        /// </summary>
        private SessionRestoreDocumentResult Answer(SessionRestoreDocumentParameters parameters)
        {
            if (!_documents.TryGetValue(parameters.DocumentId, out var document))
            {
                return Failed(new SessionRestoreDocumentResult(), $"There is no document {parameters.DocumentId}.");
            }

            var messages = new List<string>();
            List<ChemicalRef> Known(SessionListInfo list)
            {
                var unknown = list.Chemicals.Where(c => Store.Find(c.Id) == null).ToList();
                if (unknown.Count > 0)
                {
                    messages.Add($"{list.Caption}: {unknown.Count} chemical(s) not known by the server were left out.");
                }

                return list.Chemicals.Except(unknown).ToList();
            }

            void KeepTargets(SessionListInfo list, SessionListInfo restored)
            {
                restored.TargetChemical = list.TargetChemical;
                restored.TargetEndpoint = list.TargetEndpoint;
                restored.CommentRows = list.CommentRows?.ToList();
            }

            document.Root.Caption = parameters.Document.Caption;
            document.Root.Chemicals = Known(parameters.Document);
            KeepTargets(parameters.Document, document.Root);
            document.Lists.Clear();
            var ids = new Dictionary<int, int> { [parameters.Document.Id] = document.Root.Id };
            foreach (var list in parameters.Lists)
            {
                if (!ids.TryGetValue(list.ParentId, out var parentId))
                {
                    messages.Add($"{list.Caption}: its parent list is missing; it was left out.");
                    continue;
                }
                var restored = AddList(document, parentId, list.Caption, list.ListType, Known(list));
                KeepTargets(list, restored);
                if (parameters.KeepIds)
                {
                    restored.Id = list.Id;
                }

                ids[list.Id] = restored.Id;
            }
            if (parameters.KeepIds)
            {
                _nextId = Math.Max(_nextId, ids.Values.DefaultIfEmpty(0).Max() + 1);
            }

            return new SessionRestoreDocumentResult { Messages = messages };
        }

        /// <summary>
        /// The target endpoint must be a path of the endpoint tree (an endpoint or a folder above endpoints).
        /// </summary>

        #endregion

        /// <summary>
        /// A data source of the store; one imported from an IUCLID server says so in its about information.
        /// </summary>
        private static List<ChemicalRef> Refs(IEnumerable<StoreChemical> chemicals) => chemicals.Select(c => new ChemicalRef(c.Id)).ToList();
    }
}
