/*
 * Shows the IUCLID search dialogs (simple or advanced) and turns the user's choices into a search
 * graph of query nodes, which is returned with the selected database captions. Databases and
 * inventories from the client are offered only when their metadata carries a non-empty "Source
 * IUCLID Server" value. The two GetDBs overloads map captions to Guids and back. Static fields
 * keep the simple-dialog model, plus the last advanced query (as JSON text) with its databases, so
 * the next dialog opens with the previous entries. Advanced queries can be saved to and loaded
 * from .isq files with the same JSON settings, and a type binder limits which types reading may
 * create.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using RENDALOR.Controls;
using RENDALOR.Localization;
using RENDALOR.StructureMap2;
using RENDALOR.Tools.IDNumbers;
using Lamar;
using Microsoft.Win32;
using Newtonsoft.Json;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Client.Services;
using Toolbox.General;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Input.Properties;
using Toolbox.Controls.IUCLID.Search.Simple;
using Toolbox.Controls.IUCLID.Search.Declarations.ToQuery;
using Toolbox.Controls.IUCLID.Search.Declarations;
using Toolbox.Controls.IUCLID.Search.Advanced;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Smart;

namespace Toolbox.Modules.Input
{
    /// <summary>
    /// The static fields below live as long as the class is loaded, so every call to
    /// GetIUCLIDSearch and both file handlers share them.
    /// </summary>
    public static class IUCLIDSearchInit
    {
        /// <summary>
        /// Wraps a database or inventory metadata object so it can be sorted and displayed by
        /// caption through ToString and matched by Guid.
        /// </summary>
        private class DatabaseChoice
        {
            private readonly RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.DatabaseToolboxObjectInfo _tbObject;
            public DatabaseChoice(RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.DatabaseToolboxObjectInfo db)
            {
                _tbObject = db;
            }
            public RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.DatabaseToolboxObjectInfo TbObject { get { return _tbObject; } }
            public Guid Id { get { return this.TbObject.Guid; } }
            public override string ToString()
            {
                return this.TbObject.Caption;
            }
        }

        /// <summary>
        /// Used only when reading search text: every type named in a "$type" entry is first
        /// resolved by the default binder and must then pass IsAllowed, or reading stops with
        /// JsonSerializationException.
        /// </summary>
        private class SearchGraphBinder : Newtonsoft.Json.Serialization.DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type)) throw new JsonSerializationException("Type not allowed: " + typeName);
                return type;
            }

            /// <summary>
            /// Checked recursively: arrays by element type, and closed generics by their definition
            /// plus every argument. Other types pass by namespace prefix, by being primitive, enum
            /// or one of the listed value types or string, or by living in the two generic
            /// collection namespaces. Example: List&lt;Guid&gt; passes because List&lt;&gt; is in
            /// System.Collections.Generic and Guid is listed; a type from System.IO fails.
            /// </summary>
            private static bool IsAllowed(Type t)
            {
                // A null type is rejected, including a null element or argument met during
                // recursion.
                if (t == null) return false;
                if (t.IsArray) return IsAllowed(t.GetElementType());
                // Open definitions such as List<> skip this branch and are judged by the namespace
                // checks below.
                if (t.IsGenericType && !t.IsGenericTypeDefinition)
                    return IsAllowed(t.GetGenericTypeDefinition()) && t.GetGenericArguments().All(IsAllowed);
                string ns = t.Namespace ?? string.Empty;
                // This is a prefix test, so any namespace beginning with these letters passes, not
                // only the exact roots.
                if (ns.StartsWith("RENDALOR") || ns.StartsWith("Toolbox")) return true;
                // The Nullable<> comparison matches only the open definition, which is reached
                // from the generic branch when a closed Nullable<T> is checked.
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(Guid)
                    || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Nullable<>)) return true;
                // Any other type, including the rest of the System namespaces, is rejected.
                return ns == "System.Collections.Generic" || ns == "System.Collections.ObjectModel";
            }
        }

        /// <summary>
        /// Maps captions to Guids over the same IUCLID-sourced list the dialog shows. Results
        /// follow the caption-sorted order, not the order of dbs. A caption matching no current
        /// source is dropped, and a caption shared by two sources yields both Guids.
        /// </summary>
        public static IEnumerable<Guid> GetDBs(IEnumerable<string> dbs)
        {
            IToolboxClient client = ServiceLocator.Current.GetInstance<IToolboxClientService>().Client;
            // Union drops duplicates by the metadata type's equality. The ?. turns a missing label
            // entry into null, so sources without the label, or with an empty value, are filtered
            // out.
            List<DatabaseChoice> allChoices = client.Databases.Union(client.Inventories)
                .Where(source => !string.IsNullOrEmpty(source.ObjectAbout.AdditionalInfo.FirstOrDefault(x => x.Label == "Source IUCLID Server")?.Value))
                .Select(db => new DatabaseChoice(db)).ToList();
            // Sorted by caption with string.CompareTo, which orders by the current culture.
            allChoices.Sort((a, b) => a.ToString().CompareTo(b.ToString()));

            return allChoices.Where(x => dbs.Contains(x.TbObject.Caption)).Select(x => x.Id).ToList();
        }

        /// <summary>
        /// Maps Guids back to captions; BuildQueryAndDbs uses it to turn the databases stored in a
        /// query into dialog captions. A Guid that matches no current IUCLID source is dropped, so
        /// that database comes back unselected.
        /// </summary>
        public static IEnumerable<string> GetDBs(IEnumerable<Guid> dbs)
        {
            IToolboxClient client = ServiceLocator.Current.GetInstance<IToolboxClientService>().Client;
            List<DatabaseChoice> allChoices = client.Databases.Union(client.Inventories)
                .Where(source => !string.IsNullOrEmpty(source.ObjectAbout.AdditionalInfo.FirstOrDefault(x => x.Label == "Source IUCLID Server")?.Value))
                .Select(db => new DatabaseChoice(db)).ToList();
            allChoices.Sort((a, b) => a.ToString().CompareTo(b.ToString()));

            return allChoices.Where(x => dbs.Contains(x.TbObject.Guid)).Select(x => x.TbObject.Caption).ToList();
        }
        /// <summary>
        /// File dialog filter in the "description|pattern" form.
        /// </summary>
        private static readonly string _isqDialogFilter = "IUCLID Search Query" + "|" + "*.isq";

        /// <summary>
        /// JSON of the last accepted advanced search graph; written after each accepted advanced
        /// dialog and read when the next one opens.
        /// </summary>
        private static string _previousSearch = null;
        /// <summary>
        /// Created on the first simple search and reused, so the simple dialog keeps its previous
        /// entries.
        /// </summary>
        private static SimpleSearchModel _simpleModel = null;
        /// <summary>
        /// Captions chosen in the last accepted advanced search, handed to the next advanced dialog
        /// as its preselection.
        /// </summary>
        private static HashSet<string> _previousDbs = new HashSet<string>();

        /// <summary>
        /// Returns false when there is no IUCLID-sourced database, when the dialog is cancelled, or
        /// when the simple dialog reports IsDefined false; in that last case selectedDbs is already
        /// set. On true, search and selectedDbs are set, and isSimpleSearch says which builder made
        /// the graph. Any other mode throws NotSupportedException.
        /// </summary>
        public static bool GetIUCLIDSearch(IDialogService dlgService, IUCLIDSearchMode searchMode,
            out RENDALOR.SearchTree.SearchGraph search, out bool isSimpleSearch, out List<string> selectedDbs)
        {
            // Out parameters must be assigned before the early returns below.
            search = null;
            selectedDbs = null;
            isSimpleSearch = false;

            IToolboxClient client = ServiceLocator.Current.GetInstance<IToolboxClientService>().Client;
            List<DatabaseChoice> allChoices = client.Databases.Union(client.Inventories)
                .Where(source => !string.IsNullOrEmpty(source.ObjectAbout.AdditionalInfo.FirstOrDefault(x => x.Label == "Source IUCLID Server")?.Value))
                .Select(db => new DatabaseChoice(db)).ToList();
            allChoices.Sort((a, b) => a.ToString().CompareTo(b.ToString()));

            // With no IUCLID-sourced database, only a message is shown and no dialog opens.
            if (!allChoices.Any())
            {
                dlgService.ShowMessage(Lang.ResourceManager.Translate("Message.NoDatabasesImported"), Lang.ResourceManager.Translate("Toolbox"), null, TextAlignment.Center);
                return false;
            }

            Window searchDlg = null;

            // Holds captions from ToString, in sorted order. The dialogs work with captions, and
            // the advanced branch below maps the chosen captions back to Ids.
            List<string> allGuids = allChoices.Select(x => x.ToString()).ToList();
            Toolbox.Controls.IUCLID.Search.Declarations.ISubstanceCompositionSearchDialog searchDlgWrapper;
            switch (searchMode)
            {
                case IUCLIDSearchMode.Simple:
                    // ApplyDefaultSettings is set only when the model is first created.
                    if (_simpleModel == null)
                    {
                        _simpleModel = new SimpleSearchModel(HeavyResources.IuclidEndpointTree);
                        _simpleModel.ApplyDefaultSettings = true;
                    }
                    searchDlg = new SimpleSearchDialog(_simpleModel, allGuids);
                    break;
                case IUCLIDSearchMode.Advanced:
                    IEnumerable<string> dbsInUse;
                    // Rebuilds the starting query from the stored JSON. On first use
                    // _previousSearch is null, so StringToSearch returns null and BuildQueryAndDbs
                    // gives an empty query. The preselected captions come from _previousDbs, not
                    // from dbsInUse.
                    searchDlg = new AdvancedSearchDialog(BuildQueryAndDbs(StringToSearch(_previousSearch), out dbsInUse), allGuids, _previousDbs);
                    ((AdvancedSearchDialog)searchDlg).LoadQuery += LoadSearchQuery;
                    ((AdvancedSearchDialog)searchDlg).SaveQuery += SaveSearchQuery;
                    break;
                default:
                    throw new NotSupportedException();
            }

            // After the dialog closes, selections are read through this interface for both modes.
            searchDlgWrapper = searchDlg as ISubstanceCompositionSearchDialog;

            bool res = dlgService.ShowDialog(searchDlg, WindowStartupLocation.CenterOwner);
            // A false result means the user cancelled.
            if (res == false) return false;

            SubstanceToCompositionQuery toQuery = new SubstanceToCompositionQuery();

            // Assigned before the simple branch, which can still return false.
            selectedDbs = searchDlgWrapper.SelectedDatabases;

            switch (searchMode)
            {
                case IUCLIDSearchMode.Simple:
                    // Even after the user confirms, an undefined simple search ends with false and
                    // no graph.
                    if (((SimpleSearchDialog)searchDlgWrapper).IsDefined == false) return false;
                    SimpleSearchModel model = ((SimpleSearchDialog)searchDlgWrapper).SimpleSearchModel;
                    search = CreateSimpleSearchGraph(model);
                    isSimpleSearch = true;
                    break;
                case IUCLIDSearchMode.Advanced:
                    // Each caption is mapped to its Id with First, which throws
                    // InvalidOperationException when no choice has that caption. With duplicate
                    // captions the first one in sorted order wins, and the order of the selection
                    // is kept.
                    IEnumerable<Guid> guids = searchDlgWrapper.SelectedDatabases.Select(dbName => allChoices.First(s => s.TbObject.Caption.Equals(dbName)).Id).ToList();
                    search = CreateAdvancedSearchGraph(searchDlgWrapper.SearchModel, guids);
                    // The graph is stored as JSON text, and the next advanced dialog builds a
                    // fresh copy from it.
                    _previousSearch = StringToSearch(search);
                    _previousDbs = searchDlgWrapper.SelectedDatabases.ToHashSet();
                    break;
                default:
                    throw new NotSupportedException();
            }

            return true;
        }

        /// <summary>
        /// Turns a graph into JSON, with null staying null. TypeNameHandling.All writes a $type for
        /// every object so query nodes read back as their concrete types.
        /// PreserveReferencesHandling.Objects writes $id/$ref so a node shared by two parents, such
        /// as the AndNode below both query nodes, is written once and relinked on reading.
        /// </summary>
        private static string StringToSearch(RENDALOR.SearchTree.SearchGraph search)
        {
            if (search == null) return null;

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            // The context object is the IFamilyGroup from the container; reading uses the same
            // settings, so both directions see the same context.
            settings.Context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All, StructureMapContainer.Container.GetInstance<RENDALOR.UoM.Interfaces.IFamilyGroup>());
            settings.TypeNameHandling = TypeNameHandling.All;

            return JsonConvert.SerializeObject(search, settings);
        }

        private static RENDALOR.SearchTree.SearchGraph StringToSearch(string search)
        {
            // Null or empty text gives null, which BuildQueryAndDbs turns into an empty query.
            if (string.IsNullOrEmpty(search)) return null;

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            settings.Context = new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All, StructureMapContainer.Container.GetInstance<RENDALOR.UoM.Interfaces.IFamilyGroup>());
            settings.TypeNameHandling = TypeNameHandling.All;
            // Only the reading direction installs the binder, so every $type in loaded or stored
            // text must pass IsAllowed.
            settings.SerializationBinder = new SearchGraphBinder();

            return JsonConvert.DeserializeObject<RENDALOR.SearchTree.SearchGraph>(search, settings);
        }

        /// <summary>
        /// Handler for the advanced dialog's SaveQuery. It asks for a path, builds the advanced
        /// graph from the query and the captions mapped to Guids, and writes its JSON, replacing
        /// any existing file. A null query does nothing.
        /// </summary>
        private static void SaveSearchQuery(SubstanceAndDataQuery substanceAndData, IEnumerable<string> dbs)
        {
            if (substanceAndData == null) return;

            SaveFileDialog saveDialog = new SaveFileDialog() { Filter = _isqDialogFilter, CheckPathExists = true, FileName = "MySearch.isq" };
            // Cancelling the save dialog leaves without writing.
            if (saveDialog.ShowDialog().Value == false) return;

            string saveFile = saveDialog.FileName;
            // The test is on "isq" without the dot: "MySearch" becomes "MySearch.isq", while a
            // name already ending in "isq" is kept as it is.
            if (!saveFile.EndsWith("isq", StringComparison.OrdinalIgnoreCase)) saveFile = saveFile + ".isq";
            // Captions matching no current IUCLID source are dropped before saving.
            IEnumerable<Guid> guids = GetDBs(dbs);
            string serialized = StringToSearch(CreateAdvancedSearchGraph(substanceAndData, guids));

            File.WriteAllText(saveFile, serialized);
        }

        /// <summary>
        /// Handler for the advanced dialog's LoadQuery. It reads the chosen file, rebuilds the
        /// query, and sets it in the dialog. Read errors and binder rejections are not caught here.
        /// </summary>
        private static void LoadSearchQuery(ISubstanceCompositionSearchDialog dlg)
        {
            if (dlg == null) return;

            OpenFileDialog openDialog = new OpenFileDialog() { Filter = _isqDialogFilter, CheckPathExists = true };
            if (openDialog.ShowDialog().Value == false) return;

            string serialized = File.ReadAllText(openDialog.FileName);
            SubstanceAndDataQuery sub = BuildQueryAndDbs(StringToSearch(serialized), out IEnumerable<string> dbs);
            dlg.SearchModel = sub;
            (dlg as IAdvancedSubstanceCompositionSearchDialog)?.SetDbsInUse(dbs);
        }

        /// <summary>
        /// Reverses CreateAdvancedSearchGraph. The scheme is either a single QueryNode holding an
        /// IUCLID substance query, or an AndNode whose parents include one such node and one
        /// DataQuery node. A null graph gives an empty query and no databases.
        /// </summary>
        private static SubstanceAndDataQuery BuildQueryAndDbs(RENDALOR.SearchTree.SearchGraph searchGraph, out IEnumerable<string> dbs)
        {
            dbs = Enumerable.Empty<string>();
            if (searchGraph == null) return new SubstanceAndDataQuery();

            SubstanceAndDataQuery loadQuery = new SubstanceAndDataQuery();
            RENDALOR.SearchQuery.IUCLID.SearchSubstance srcSub;
            if (searchGraph.Scheme is RENDALOR.SearchTree.AndNode andNode)
            {
                // Cast throws if any parent is not a QueryNode, and First throws if no parent
                // holds the wanted query type. The Substance found here also carries the database
                // Guids read below.
                srcSub = (andNode.Parents.Cast<RENDALOR.SearchTree.QueryNode>().First(x => x.Query is RENDALOR.SearchQuery.IUCLID.SearchQueryIUCLID).Query as RENDALOR.SearchQuery.IUCLID.SearchQueryIUCLID).Substance;
                RENDALOR.Queries.Definitions.DataQuery.DataQuery dataQuery = andNode.Parents.Cast<RENDALOR.SearchTree.QueryNode>().First(x => x.Query is RENDALOR.Queries.Definitions.DataQuery.DataQuery).Query as RENDALOR.Queries.Definitions.DataQuery.DataQuery;
                loadQuery.DataSearch = dataQuery;
            }
            else
            {
                // The scheme must be a QueryNode with an IUCLID query; any other shape throws
                // here.
                srcSub = (((RENDALOR.SearchTree.QueryNode)searchGraph.Scheme).Query as RENDALOR.SearchQuery.IUCLID.SearchQueryIUCLID).Substance;
            }

            SubstanceToCompositionQuery toQuery = new SubstanceToCompositionQuery();
            // Converts the stored search substance back into the model the structural part of the
            // dialog edits.
            Substance sub = toQuery.ToSubstance(srcSub);
            loadQuery.StruturalSearch = sub;

            // The stored Guids become captions of current sources; unknown ones are dropped.
            dbs = GetDBs(srcSub.Databases);

            return loadQuery;
        }


        /// <summary>
        /// The left node holds the structural query built for the given database Guids. With a data
        /// query, both nodes get the same AndNode as child, and that AndNode becomes the scheme.
        /// This is the shape BuildQueryAndDbs reads back through Parents; without a data query, the
        /// left node alone is the scheme.
        /// </summary>
        public static RENDALOR.SearchTree.SearchGraph CreateAdvancedSearchGraph(SubstanceAndDataQuery sub, IEnumerable<Guid> selectedDatabases)
        {
            RENDALOR.SearchTree.SearchGraph searchGraph = new RENDALOR.SearchTree.SearchGraph();
            SubstanceToCompositionQuery toQuery = new SubstanceToCompositionQuery();
            RENDALOR.SearchTree.QueryNode left = new RENDALOR.SearchTree.QueryNode(toQuery.ToSearchQuery(sub.StruturalSearch, selectedDatabases));
            if (sub.DataSearch != null)
            {
                RENDALOR.SearchTree.QueryNode right = new RENDALOR.SearchTree.QueryNode(sub.DataSearch);
                RENDALOR.SearchTree.AndNode and = new RENDALOR.SearchTree.AndNode();
                left.AddChildren(and);
                right.AddChildren(and);

                searchGraph.Scheme = and;
            }
            else
            {
                searchGraph.Scheme = left;
            }

            return searchGraph;
        }

        /// <summary>
        /// Turns checked options into target, entity and substance-type lists. It then picks a
        /// substance query by SearchType, builds an optional endpoint data query from the filters,
        /// and joins both with ConstructScheme.
        /// </summary>
        public static RENDALOR.SearchTree.SearchGraph CreateSimpleSearchGraph(SimpleSearchModel model)
        {
            // Finds the first option with that name; an unknown name counts as unchecked.
            bool GetSelectedOption(string name, ref SimpleSearchModel a)
            {
                foreach (var option in a.AllOptions)
                {
                    if (option.Name == name) return option.IsChecked;
                }

                return false;
            }

            List<RENDALOR.SearchQuery.IUCLID.IUCLIDTargetSearch> targetSearches = new List<RENDALOR.SearchQuery.IUCLID.IUCLIDTargetSearch>();
            // Both checked gives both targets, exactly one gives that target, and neither gives an
            // empty list.
            if (GetSelectedOption("SimpleSearchModel.OptionName_Dataset", ref model) &&
                GetSelectedOption("SimpleSearchModel.OptionName_Dossier", ref model))
            {
                targetSearches.Add(RENDALOR.SearchQuery.IUCLID.IUCLIDTargetSearch.DataSet);
                targetSearches.Add(RENDALOR.SearchQuery.IUCLID.IUCLIDTargetSearch.RegistrationDossier);
            }
            else if (GetSelectedOption("SimpleSearchModel.OptionName_Dataset", ref model))
            {
                targetSearches.Add(RENDALOR.SearchQuery.IUCLID.IUCLIDTargetSearch.DataSet);
            }
            else if (GetSelectedOption("SimpleSearchModel.OptionName_Dossier", ref model))
            {
                targetSearches.Add(RENDALOR.SearchQuery.IUCLID.IUCLIDTargetSearch.RegistrationDossier);
            }

            // Entity and type lists use independent checks, so each checked option adds one entry
            // in this fixed order.
            List<RENDALOR.SearchQuery.IUCLID.WEB.IUCLIDEntitySearchIn> entitySearchIns = new List<RENDALOR.SearchQuery.IUCLID.WEB.IUCLIDEntitySearchIn>();
            if (GetSelectedOption("SimpleSearchModel.OptionName_RepresentativeSubstance", ref model))
            {
                entitySearchIns.Add(RENDALOR.SearchQuery.IUCLID.WEB.IUCLIDEntitySearchIn.RepresentativeSubstance);
            }
            if (GetSelectedOption("SimpleSearchModel.OptionName_Constituent", ref model))
            {
                entitySearchIns.Add(RENDALOR.SearchQuery.IUCLID.WEB.IUCLIDEntitySearchIn.Constituent);
            }
            if (GetSelectedOption("SimpleSearchModel.OptionName_Impurity", ref model))
            {
                entitySearchIns.Add(RENDALOR.SearchQuery.IUCLID.WEB.IUCLIDEntitySearchIn.Impurity);
            }
            if (GetSelectedOption("SimpleSearchModel.OptionName_Additive", ref model))
            {
                entitySearchIns.Add(RENDALOR.SearchQuery.IUCLID.WEB.IUCLIDEntitySearchIn.Additive);
            }
            if (GetSelectedOption("SimpleSearchModel.OptionName_TestMaterial", ref model))
            {
                entitySearchIns.Add(RENDALOR.SearchQuery.IUCLID.WEB.IUCLIDEntitySearchIn.TestMaterial);
            }

            List<RENDALOR.SearchQuery.IUCLID.SearchSubstanceType> substanceTypes = new List<RENDALOR.SearchQuery.IUCLID.SearchSubstanceType>();
            if (GetSelectedOption("SimpleSearchModel.OptionName_Mono", ref model))
            {
                substanceTypes.Add(RENDALOR.SearchQuery.IUCLID.SearchSubstanceType.Mono);
            }
            if (GetSelectedOption("SimpleSearchModel.OptionName_Multi", ref model))
            {
                substanceTypes.Add(RENDALOR.SearchQuery.IUCLID.SearchSubstanceType.Multi);
            }
            if (GetSelectedOption("SimpleSearchModel.OptionName_Polymer", ref model))
            {
                substanceTypes.Add(RENDALOR.SearchQuery.IUCLID.SearchSubstanceType.Polymer);
            }
            // This option is matched by the literal name UVCB.
            if (GetSelectedOption("UVCB", ref model))
            {
                substanceTypes.Add(RENDALOR.SearchQuery.IUCLID.SearchSubstanceType.UVCB);
            }
            if (GetSelectedOption("SimpleSearchModel.OptionName_Micro", ref model))
            {
                substanceTypes.Add(RENDALOR.SearchQuery.IUCLID.SearchSubstanceType.Micro);
            }
            // Any is added alongside specific types when both are checked; the list is passed on
            // as it is.
            if (GetSelectedOption("SimpleSearchModel.OptionName_AnySubstanceType", ref model))
            {
                substanceTypes.Add(RENDALOR.SearchQuery.IUCLID.SearchSubstanceType.Any);
            }

            // Every case below assigns this or throws.
            RENDALOR.SearchQuery.IUCLID.SearchQueryIUCLID leftQuery = null;       // Substance
            switch (model.SearchType)
            {
                case SimpleSearchType.CASNumber:
                    // An unparsable or empty CAS falls back to IUCLIDSearchSimple, which takes
                    // only the targets and types and drops the entity list.
                    if (CasNumber.TryParse(model.CAS, out long cas))
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchCas(targetSearches, entitySearchIns, substanceTypes, cas);
                    }
                    else
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchSimple(targetSearches, substanceTypes);
                    }

                    break;
                case SimpleSearchType.EC:
                    // The EC number must parse as a plain long, so text containing hyphens fails
                    // and falls back to the simple search.
                    if (long.TryParse(model.ECNumber, out long ec))
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchEC(targetSearches, entitySearchIns, substanceTypes, ec);
                    }
                    else
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchSimple(targetSearches, substanceTypes);
                    }

                    break;
                case SimpleSearchType.Structure:
                    // The structure text is parsed first; blank or unparsable text falls back to
                    // the simple search.
                    if (ValidateStructureSearch(model))
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchSmiles(targetSearches, entitySearchIns, substanceTypes, model.StructureQuery, model.IsFragment);
                    }
                    else
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchSimple(targetSearches, substanceTypes);
                    }

                    break;
                case SimpleSearchType.ChemicalName:
                    // The name goes as a one-element array; whitespace-only text is not empty and
                    // still takes this branch.
                    if (!string.IsNullOrEmpty(model.ChemicalName))
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchNames(targetSearches, entitySearchIns, substanceTypes, new string[] { model.ChemicalName });
                    }
                    else
                    {
                        leftQuery = Toolbox.General.Helper.IUCLIDHelper.IUCLIDSearchSimple(targetSearches, substanceTypes);
                    }

                    break;
                default:
                    throw new NotSupportedException();
            }

            // Created by the first filter that applies and left null when none applies.
            RENDALOR.SearchQueries.IUCLIDEndpoint.SearchQueryIUCLIDEndpoint rightQuery = null;    // DataField
            // The endpoint is skipped when its DisplayName equals the "do not search" text
            // translated in the current language.
            if (model.SelectedEndpoint != null && model.SelectedEndpoint.DisplayName != Lang.ResourceManager.Translate("IUCLIDOption.DoNotSearchForData"))
            {
                if (rightQuery == null) { rightQuery = new RENDALOR.SearchQueries.IUCLIDEndpoint.SearchQueryIUCLIDEndpoint(); }

                rightQuery.TextMetadata.Add(new RENDALOR.Queries.Definitions.DataQuery.TextQuery(ToolboxConsts.SourceHarmonizedTemplate, model.SelectedEndpoint.SearchValue));
            }
            // AnyChoice means no filter. MultipleSelectionChoice uses the combo list with each
            // entry matched by CONTAINS. Any other value adds one TextQuery for that value.
            if (model.SelectedTypeOfInformation != SimpleSearchModel.AnyChoice)
            {
                if (rightQuery == null) { rightQuery = new RENDALOR.SearchQueries.IUCLIDEndpoint.SearchQueryIUCLIDEndpoint(); }

                if (model.SelectedTypeOfInformation != SimpleSearchModel.MultipleSelectionChoice)
                {
                    rightQuery.TextMetadata.Add(new RENDALOR.Queries.Definitions.DataQuery.TextQuery(ToolboxConsts.TypeOfInformationKey, model.SelectedTypeOfInformation));
                }
                else
                {
                    List<RENDALOR.Queries.Definitions.DataQuery.TextQueryItem> queries =
                        model.SelectedTypeOfInformationCombo.Select
                            (c => new RENDALOR.Queries.Definitions.DataQuery.TextQueryItem(c, RENDALOR.Queries.Definitions.DataQuery.StringQualifierType.CONTAINS)).ToList();
                    rightQuery.TextMetadata.Add(new RENDALOR.Queries.Definitions.DataQuery.TextQuery(queries, ToolboxConsts.TypeOfInformationKey));
                }
            }
            // Same three-way rule as above, for adequacy of study.
            if (model.SelectedAdequacyOfStudy != SimpleSearchModel.AnyChoice)
            {
                if (rightQuery == null) { rightQuery = new RENDALOR.SearchQueries.IUCLIDEndpoint.SearchQueryIUCLIDEndpoint(); }

                if (model.SelectedAdequacyOfStudy != SimpleSearchModel.MultipleSelectionChoice)
                {
                    rightQuery.TextMetadata.Add(new RENDALOR.Queries.Definitions.DataQuery.TextQuery(ToolboxConsts.AdequacyOfStudyKey, model.SelectedAdequacyOfStudy));
                }
                else
                {
                    List<RENDALOR.Queries.Definitions.DataQuery.TextQueryItem> queries =
                    model.SelectedAdequacyOfStudyCombo.Select
                        (c => new RENDALOR.Queries.Definitions.DataQuery.TextQueryItem(c, RENDALOR.Queries.Definitions.DataQuery.StringQualifierType.CONTAINS)).ToList();
                    rightQuery.TextMetadata.Add(new RENDALOR.Queries.Definitions.DataQuery.TextQuery(queries, ToolboxConsts.AdequacyOfStudyKey));
                }
            }
            // Same three-way rule again, for reliability.
            if (model.SelectedReliability != SimpleSearchModel.AnyChoice)
            {
                if (rightQuery == null) { rightQuery = new RENDALOR.SearchQueries.IUCLIDEndpoint.SearchQueryIUCLIDEndpoint(); }

                if (model.SelectedReliability != SimpleSearchModel.MultipleSelectionChoice)
                {
                    rightQuery.TextMetadata.Add(new RENDALOR.Queries.Definitions.DataQuery.TextQuery(ToolboxConsts.ReliabilityKey, model.SelectedReliability));
                }
                else
                {
                    List<RENDALOR.Queries.Definitions.DataQuery.TextQueryItem> queries =
                    model.SelectedReliabilityCombo.Select
                        (c => new RENDALOR.Queries.Definitions.DataQuery.TextQueryItem(c, RENDALOR.Queries.Definitions.DataQuery.StringQualifierType.CONTAINS)).ToList();
                    rightQuery.TextMetadata.Add(new RENDALOR.Queries.Definitions.DataQuery.TextQuery(queries, ToolboxConsts.ReliabilityKey));
                }
            }

            RENDALOR.SearchTree.SearchGraph searchGraph = new RENDALOR.SearchTree.SearchGraph();
            if (leftQuery == null && rightQuery == null) return searchGraph;

            // The right node is passed even when rightQuery is null, so ConstructScheme then
            // receives a node wrapping null.
            searchGraph.ConstructScheme(new RENDALOR.SearchTree.QueryNode(leftQuery), new RENDALOR.SearchTree.QueryNode(rightQuery));
            return searchGraph;
        }

        /// <summary>
        /// Returns true only if the text is non-blank and parses: as a fragment through the RSmart
        /// constructor, otherwise through SmilesParser.Parse. The parse result is discarded, and
        /// any exception counts as invalid.
        /// </summary>
        private static bool ValidateStructureSearch(SimpleSearchModel model)
        {
            if (String.IsNullOrWhiteSpace(model?.StructureQuery))
            {
                return false;
            }

            try
            {
                if (model.IsFragment)
                {
                    new RSmart(model.StructureQuery);
                    return true;
                }
                else
                {
                    SmilesParser parser = new SmilesParser();
                    parser.Parse(model.StructureQuery);

                    return true;
                }
            }
            catch
            {
                return false;
            }

        }

    }
}
