using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.UoM.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Chemical;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.ExtraAction;
using Toolbox.General.IUCLID;
using Toolbox.General.Metadata;
using Toolbox.General.Metabolism;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Relevancy;
using Toolbox.General.Reporting.Content;
using Toolbox.General.Substance;
using Toolbox.General.Substance.QA;
using Toolbox.General.System;
using Toolbox.General.User;
using Toolbox.General.Workflows;
using static Toolbox.General.Workflows.WorkflowStatus;
namespace Toolbox.General.Server
{
    /// <summary>
    /// Serach query options
    /// </summary>
    public enum SearchNameOptions
    {
        /// <summary>
        /// Members take implicit values by declaration order: ExactMatch is 0, StartWith is 1 and
        /// Contains is 2. Because ExactMatch is 0, it is also default(SearchNameOptions), the value
        /// an unset field or a zero-initialised struct holds. SearchByName, however, falls back to
        /// Contains when the argument is omitted. So code that passes a default-valued option
        /// searches more narrowly than a plain call that leaves the argument out. Inserting or
        /// reordering members shifts these numbers, so any integer form of the option that is
        /// stored or exchanged elsewhere would change meaning.
        /// </summary>
        ExactMatch,
        /// <summary>
        /// Value 1. The enum is not a flags type, so the three modes are alternatives and cannot be
        /// combined.
        /// </summary>
        StartWith,
        /// <summary>
        /// Value 2, and the default of the options parameter of SearchByName. C# compiles default
        /// parameter values into the calling code, so changing that default only reaches callers
        /// after they are rebuilt.
        /// </summary>
        Contains
    }

    /// <summary>
    /// Exponse toolbox functionality
    /// </summary>
    public interface IToolboxServer
    {

        /// <summary>
        /// Get the client server session format options.
        /// </summary>
        ToolboxFormatOptions FormatOptions { get; }

        /// <summary>
        /// Get a new task form cliente session
        /// </summary>
        /// <param name="taskCaption">Action name generating the task</param>
        /// <param name="condition">The cancellation token</param>
        /// <param name="token">The cancellation token</param>
        /// <param name="user">The user </param>
        /// <param name="maxProgress"> 
        /// The range of the task. (the distance between the progress when
        /// the task start and the progress when the task ends)
        /// </param>
        /// <param name="meaningfulProgress">
        /// Is the progress bar meaningful whatsoever?? if the boolean value is false,
        /// the progress bar display can alter the progress behavior, and the step speed is increased.
        /// </param>
        /// <returns></returns>
        ITbWorkTask GetTask(string taskCaption, ICondition condition, CancellationToken token, IToolboxUser user, int maxProgress, bool meaningfulProgress);

        /// <summary>
        /// Set the caching service under the server.
        /// Probably it depends on the server instance.
        /// </summary>
        /// <param name="options">The options</param>
        void SetCacheMode(CachingOptions options);

        /// <summary>
        /// This method uses an smart search engine to satify the conditions set by 
        /// <paramref name="condition"/>. It does a identifier based search (Cas for example),
        /// substucture search and name search all together.
        /// </summary>
        /// <param name="condition">Condition</param>
        /// <param name="smarts">SMARTS</param>
        /// <param name="user">User that extract the structure (be treated for the user license)</param>
        /// <returns>True if have a hit, false otherwise</returns>
        ISearchChemResult SearchBySmarts(ICondition condition, string smarts, IToolboxUser user );

        /// <summary>
        /// This method uses an smart search engine to satify the conditions set by 
        /// <paramref name="condition"/>. It does a identifier based search (Cas for example),
        /// substucture search and name search all together.
        /// </summary>
        /// <param name="condition">Condition</param>
        /// <param name="smiles">SMILES</param>
        /// <param name="user">User that extract the structure (be treated for the user license)</param>
        /// <param name="addNotFound">Add a not found to result including the substance identity</param>
        /// <returns>True if have a hit, false otherwise</returns>
        ISearchChemResult SearchBySmiles(ICondition condition, string smiles, IToolboxUser user, bool addNotFound = false);

        /// <summary>
        /// Search by Cas
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="cas"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        IEnumerable<IChem> SearchByCas(ICondition condition, int cas, IToolboxUser user);

        /// <summary>
        /// Search chemicals by their Cas and SMILES
        /// </summary>
        /// <param name="condition">The condition for this search.</param>
        /// <param name="cas">The cas.</param>
        /// <param name="smiles">The smiles.</param>
        /// <param name="user">The user.</param>
        /// <returns>All the chemicals complying the search conditions.</returns>
        IEnumerable<IChem> SearchByCasSmiles(ICondition condition, int cas, string smiles, IToolboxUser user);

        /// <summary>
        /// Search by EC Number
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="ecnumber"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        IEnumerable<IChem> SearchByEcNumber(ICondition condition, long ecnumber, IToolboxUser user);

        /// <summary>
        /// Search by Name
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="chemName"></param>
        /// <param name="user"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        IEnumerable<IChem> SearchByName(ICondition condition, string chemName, IToolboxUser user, SearchNameOptions options = SearchNameOptions.Contains);

        /// <summary>
        /// IUCLID search method for entity queries
        /// </summary>
        /// <param name="parameters">Other parameters for search against IUCLID</param>
        /// <param name="entity">The IUCLID contextual entity</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchEntity(IUCLIDSearchParams parameters, IUCLIDTargetSearch entity);

        /// <summary>
        /// IUCLID search method for Substancetypes queries
        /// </summary>
        /// <param name="type">IUCLID Substance Type <see cref="SearchSubstanceType"/></param>
        /// <param name="parameters">Other parametters for search against IUCLID</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchSubstanceType(IUCLIDSearchParams parameters, SearchSubstanceType type);

        /// <summary>
        /// IUCLID search method for Smiles queries
        /// </summary>
        /// <param name="smiles">Smiles query</param>
        /// <param name="parameters">Other parameters for search against IUCLID</param>
        /// <param name="isSubfragmentSearch">True if subfragment search will be set for Smiles query</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchSmiles(IUCLIDSearchParams parameters, string smiles, bool isSubfragmentSearch);

        /// <summary>
        /// IUCLID search method
        /// </summary>
        /// <param name="parameters">Parameters to search query including <see cref="IUCLIDTargetEntity"/> and
        /// <see cref="IUCLIDQueryPair"/></param>
        IEnumerable<IChemIUCLID> IUCLIDSearch(IUCLIDSearchParams parameters);

        /// <summary>
        /// IUCLID search method for name queries
        /// </summary>
        /// <param name="names">Collection of names</param>
        /// <param name="parameters">Parametes to query</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchNames(IUCLIDSearchParams parameters, IEnumerable<string> names);

        /// <summary>
        /// IUCLID search method for CAS report queries
        /// </summary>
        /// <param name="cas">Cas report as long</param>
        /// <param name="parameters">Parameters to query</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchCas(IUCLIDSearchParams parameters, long cas);

        /// <summary>
        /// IUCLID search method for EC report queries
        /// </summary>
        /// <param name="ec">EC report as long</param>
        /// <param name="parameters">Parameters to query</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchEC(IUCLIDSearchParams parameters, long ec);

        /// <summary>
        /// IUCLID search method for Typical Concentration queries
        /// </summary>
        /// <param name="minValue">Min vaue of typical range</param>
        /// <param name="maxValue">Max value of typical range</param>
        /// <param name="unit">Unit</param>
        /// <param name="parameters">Parameters to query</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchTypicalConcentration(IUCLIDSearchParams parameters, float? minValue,
            float? maxValue, string unit);

        /// <summary>
        /// IUCLID search method for Typical Concentration queries
        /// </summary>
        /// <param name="minValue">Min vaue of typical range</param>
        /// <param name="maxValue">Max value of typical range</param>
        /// <param name="unit">Unit</param>
        /// <param name="user">Toolbox user</param>
        /// <param name="parameters">Parameters to query</param>
        IEnumerable<IChemIUCLID> IUCLIDSearchConcentrationRange(IUCLIDSearchParams parameters, float? minValue,
            float? maxValue, string unit, IToolboxUser user);

        /// <summary>
        /// Get the sources coming from chemical dababase that toolbox has. If you need a source
        /// to work in a chemical collection:
        /// 
        /// var source = GetSources().Where(x =>  x.Name == "DSSTOX").FirstOrDefault()
        /// var collection = GetSourceIds(new AllCondition(),source);
        /// 
        /// GetSourceIds requires a source. Note the IDs are from the source not from the toolbox ChemId (those
        /// are another and bot the IchemId).
        /// </summary>
        IEnumerable<ISubstanceSourceExtended> GetSources();

        /// <summary>
        /// Returns the databases
        /// </summary>
        /// <returns></returns>
        IEnumerable<IToolboxSourceObjectInfo> GetDatabases();

        /// <summary>
        /// Takes the same designation pair as GetMetaDataLabels and GetMetaDataValues: a rigid path
        /// from the endpoint tree and an endpoint route path string. Unlike GetSources, it yields
        /// the base ISubstanceSource, so SourceType is not available on a result without a type
        /// check. Unlike GetDatabases, it does not yield IToolboxSourceObjectInfo. Id on each
        /// source is nullable, so callers that match these results against GetSources by Id must
        /// handle a missing Id; Name is the other key the source interface offers.
        /// </summary>
        IEnumerable<ISubstanceSource> GetRelevantDatabases(IRigidPath rigidPath, string endpoint);

        /// <summary>
        /// Returns the inventories
        /// </summary>
        /// <returns></returns>
        IEnumerable<IToolboxSourceObjectInfo> GetInventories();

        /// <summary>
        /// Obtain the chemical from a soource by ID. The Chems by id is a 
        /// serialized collection from server to client. Example:
        /// 
        /// Collection can be serialized in this way:
        /// 
        /// Var condition = AnCondition();
        /// Var chems = GetSourceIds(condition, source)
        /// Var chemsId = chems.select(id);
        /// Var json = Converter.Serialize<IEnumerable<int>>(chemids);
        /// 
        /// Writes in a stream
        /// 
        /// Var json = Converter.Serialize<IEnumRable<int>>(chemids).
        /// 
        /// A condition can be used. For example.
        /// 
        /// var condition = new CaseSensitiveCondition(@"(\d{2,7}-\d\d-\d\d9\-.*)"); (just for the chems with
        /// cas id numbers)
        /// 
        /// Use AnyCondition for all the source chems collection.
        /// </summary>
        /// <param name="condition">Condition for the Id</param>
        /// <param name="source">Source</param>
        /// <returns></returns>
        IEnumerable<IChem> GetSourceIds(ICondition condition, ISubstanceSourceExtended source);

        /// <summary>
        /// Creates a chemical, sets its identifier based on the input method.
        /// 1) The identifier is either -1, chemical does not exist at toolbox server.
        /// 2) We are sure that the chemical exists (for example a search by Cas number, FoundId = true and not=restricted),
        /// then we can set the chem identifier as -1.
        /// In the case 2) the new created chemical contains the so so called private hash-key distributed to client and 
        /// client can compute this hash key for the same structure without restriction and check of it identity.
        /// If you require the restriction check, use the methog Toolbox.Server.SearchBySmiles.
        /// </summary>
        /// <param name="nonCanonicSmiles">Smiles</param>
        /// <param name="user">User for the restricted policy applyer.</param>
        /// <param name="problem">Eventuall problem in the SMILES.</param>
        /// <returns></returns>
        IChem CreateChem(string nonCanonicSmiles, IToolboxUser user, out string problem);

        /// <summary>
        /// Find the correct unit info by symbol.
        /// </summary>
        /// <param name="unit" >The unit symbol</param>
        IUnitInfo GetUnitInfo(string unit);

        /// <summary>
        /// Find the correct unit info by symbol.
        /// </summary>
        /// <param name="familyName" >The unit symbol</param>
        IUnitFamily GetUnitFamily(string familyName);


        /// <summary>
        /// This methods returns the metadata labels implemented/assigned per one designation
        /// at the client. 
        /// </summary>
        /// <param name="rigidPath">Endpoint tree RigidPath </param>
        /// <param name="endpoint">Endpoint tree Routepath</param>
        /// <returns>Metadata labels</returns>
        IEnumerable<string> GetMetaDataLabels(IRigidPath rigidPath, string endpoint);

        /// <summary>
        /// This method returns the enumerable per one metadata label.
        /// Additionally the client needs to give the designation (RigidPath, RoutePath) 
        /// in order to return the collections of metadata values.
        /// </summary>
        /// <param name="rigidPath">The rigidPath position</param>
        /// <param name="endpoint">The endpoint full path</param>
        /// <param name="metadataLabel">This is the text "key", itself.</param>
        /// <returns>All the assigned metadata view inside the server</returns>
        IEnumerable<string> GetMetaDataValues(IRigidPath rigidPath, string endpoint, string metadataLabel);

        /// <summary>
        /// This method extract the relevance information for the specific data point or
        /// </summary>
        /// <param name="designation">Designation for the relevacy filter</param>
        /// <param name="objectGuids">The enumerate with the Guids of the objectus</param>
        /// <returns></returns>
        IReadOnlyDictionary<Guid, DesignationRelevancy> GetRelevancies(IDesignation designation,
            IEnumerable<Guid> objectGuids);

        /// <summary>
        /// Obtain the substance identified by its chemical unique Id
        /// </summary>
        ///<param name="chemId">Chemical identifier</param>
        /// <returns>Substance description</returns>
        IChem GetChemicalById(Guid chemId);

        /// <summary>
        /// Returns the smiles for a toolbox chemical.
        /// </summary>
        /// <param name="chemical">The chemical</param>
        string GetSmiles(IChem chemical);

        /// <summary>
        /// Returns the query relation between cas and smiles and the 
        /// stored for the both.
        /// </summary>
        /// <param name="chemical">The chemical</param>
        /// <param name="user">The user</param>
        CasSmiRelation GetCasSmiRelation(IChem chemical, IToolboxUser user);

        /// <summary>
        /// Return the nunmber of cas for one chemical.
        /// </summary>
        /// <param name="chemical">The chemical id</param>
        long GetCas(IChem chemical);

        /// <summary>
        /// Get the names of one chemical.
        /// </summary>
        /// <param name="chemical">The chemical</param>
        /// <param name="user">The user</param>
        IEnumerable<string> GetNames(IChem chemical, IToolboxUser user);


        /// <summary>
        /// Returns the metadata in formatted string based on the placeholder designated by
        /// Metadata model. It requires to enviroment to work, the <paramref name="description"/>
        /// and the Data of the chemical <paramref name="aDataData"/>. If no information found, string
        /// is empty. This is the official and curated method to format our metadata from dababases, 
        /// reports, targets, toolbox, etc.
        /// </summary>
        /// <param name="description">The description model, probabily assigned by the biologyst.</param>
        /// <param name="aDataData">One data point</param>
        Dictionary<string, string> GetFormatedMetadata(IDescription description, IData aDataData);

        /// <summary>
        /// Returns the substance typo of one chemical.
        /// </summary>
        /// <param name="chemical">The chemical</param>
        /// <param name="user">The user</param>
        SubstanceType GetSubstanceType(IChem chemical, IToolboxUser user);

        /// <summary>
        /// Export to SMI format smiles q=of the chemicals.
        /// </summary>
        /// <param name="chemicals">The chemical in IChem watermark</param>
        /// <param name="token">Cancellation token</param>
        /// <param name="user">Toolbox user.</param>
        /// <param name="restricted">(out) The number of </param>
        /// <returns>The data to store in a file</returns>
        byte[] ExportSmi(IEnumerable<IChem> chemicals, CancellationToken token, IToolboxUser user, out int restricted);

        /// <summary>
        /// Returns a list of all the info structures about all the calculators
        /// existing at endpointstoolbox. This info structures have the description
        /// of all the items of that calculators as well.
        /// </summary>
        IEnumerable<IToolboxCalculatorInfo> GetCalculators(bool applyDefaultPolicy);

        /// <summary>
        /// Returns the preselected calculator info by it guid
        /// </summary>
        /// <param name="calculatorGuid">The guid.</param>
        /// <returns>Calculator info</returns>
        IToolboxCalculatorInfo GetCalculator(Guid calculatorGuid);

        /// <summary>
        /// Performs the actual calculation of the logp  for molecule.
        /// </summary>
        /// <param name="calc">The calculator info</param>
        /// <param name="chemical">The molecule</param>
        /// <param name="targetUnit">The target unit</param>
        IDataPoint CalcInUnit(IToolboxCalculatorInfo calc, IChem chemical, IUnitInfo targetUnit,CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Performs the and parse all the value logp for molecule by a established calculator.
        /// </summary>
        /// <param name="calc">The calculator info</param>
        /// <param name="chemical">The molecule</param>
        /// <param name="token">Cancellation token</param>
        /// <param name="user">The user</param>
        /// <returns>Data logp object</returns>
        IDataPoint Calculate(IToolboxCalculatorInfo calc, IChem chemical, CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Performs the and parse all the value logp for molecule by a established calculator.
        /// </summary>
        /// <param name="calc">The calculator info</param>
        /// <param name="chemical">The molecule</param>
        /// <param name="token">Cancellation token</param>
        /// <param name="user">The user</param>
        /// <param name="options">The options</param>
        /// <returns>Data logp object</returns>
        IDataPoint Calculate(IToolboxCalculatorInfo calc, IChem chemical, CancellationToken token, IToolboxUser user, string options);
        /// <summary>
        /// Returns the list of profilers,
        /// These are the profilers present in toolbox options, the default
        /// policy is about if we want only default (true) or everything (false).
        /// 
        /// Each profiler info offers with the readme file and a collection of
        /// IAttachedFile objects. Each IAttachedFile offers a member _Priority_ 
        /// which tells if its is the default.(using in client as i.e. tooltips)
        /// If several files are default, profiler must use the first one in the collection.
        /// </summary>
        /// <param name="applyDefaultPolicy">Apply or not the default policy. True means only default are returned.</param>
        /// <returns>List of info </returns>
        IEnumerable<IProfilerToolboxObjectInfo> GetProfilers(bool applyDefaultPolicy);

        /// <summary>
        /// The guid of the profiler. Is conatined in the .tb files, so, the clientn can use guids to assign predefined
        /// profilers.
        /// </summary>
        /// <param name="profilerGuid">Profiler identifier</param>
        /// <returns></returns>
        IProfilerToolboxObjectInfo GetProfiler(Guid profilerGuid);

        /// <summary>
        /// The guid of the metabolism. Is conatined in the .tb files, so, the clientn can use guids to assign predefined
        /// profilers.
        /// </summary>
        /// <param name="profilerGuid">Profiler identifier</param>
        /// <returns></returns>
        IMetabolismToolboxObjectInfo GetMetabolism(Guid profilerGuid);

        /// <summary>
        /// Returns the category identifiers of one molecule by the profilerGuid.
        /// </summary>
        /// <param name="chemical">The molecule</param>
        /// <param name="profiler">The profiler</param>
        /// <param name="token">The token</param>
        /// <param name="user">The toolbox user</param>
        /// <param name="options">Extra parameters</param>
        /// <param name="metabolism">If null, parent; else metabolism.</param>
        /// <returns>Enumerable with the category ids</returns>
        IEnumerable<string> GetCategoriesOf(IChem chemical, IProfilerToolboxObjectInfo profiler,
            CancellationToken token, IToolboxUser user, string options = null, IMetabolismToolboxObjectInfo metabolism = null);

        /// <summary>
        /// Gets all the profiler priorized involved in this task.
        /// Array must be merged by caller.
        /// </summary>
        /// <param name="chemical">Target chemical</param>
        /// <param name="metabolism">Metabolism provider</param>
        /// <param name="profiler">Profiler provider</param>
        /// <param name="token">cancellation token</param>
        /// <param name="user">Toolbox user</param>
        /// <param name="profOptions">Optional parameters</param>
        /// <returns></returns>
        Dictionary<Guid, List<string>> GetCategoriesOfPackage(IChem chemical, IMetabolismToolboxObjectInfo metabolism, IProfilerToolboxObjectInfo profiler,
            CancellationToken token, IToolboxUser user, string profOptions = null);
        /// <summary>
        /// Returns the litarature reference of a label or category code for a certain profiler.
        /// </summary>
        /// <param name="profilerGuid">The profilerGuid</param>
        /// <param name="category">The label or category</param>
        string GetCategoryLiterature(Guid profilerGuid, string category);

        /// <summary>
        /// Returns the list of domains,
        /// These are the domains present in toolbox options, the default
        /// policy is about if we want only default (true) or everything (false).
        /// 
        /// Each domain info offers with the readme file and a collection of
        /// IAttachedFile objects. Each IAttachedFile offers a member _Priority_ 
        /// which tells if its is the default.(using in client as i.e. tooltips)
        /// If several files are default, domain must use the first one in the collection.
        /// </summary>
        /// <param name="applyDefaultPolicy">Apply or not the default policy. True means only default are returned.</param>
        /// <returns>List of info </returns>
        IEnumerable<IDomainToolboxObjectInfo> GetDomains(bool applyDefaultPolicy);

        /// <summary>
        /// The guid of the domain. Is conatined in the .tb files, so, the clientn can use guids to assign predefined
        /// domains.
        /// </summary>
        /// <param name="domainGuid">Domain identifier</param>
        /// <returns></returns>
        IDomainToolboxObjectInfo GetDomain(Guid domainGuid);
        /// <summary>
        /// Will qerify if the endpoint.domain does exists and if so
        /// returns the status of the querying molecule
        /// </summary>
        /// <param name="domainGuid">The unique guid of the domain</param>
        /// <param name="chemical">The chemical</param>
        /// <param name="token">The cancellation token</param>
        /// <param name="user">The toolbox user</param>
        TbDomainStatus CheckDomain(Guid domainGuid, IChem chemical, CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Returns the list of chemicals which belong to the same current chemical.
        /// It expects a specific profilerGuid.
        /// </summary>
        /// <param name="target">The target chemical.</param>
        /// <param name="profilerGuid">The profiler identifier.</param>
        /// <param name="sources">Chemical sources to accomplish the step. Sources can be chemical subsets let say.</param>
        /// <param name="token">The cancellation token</param>
        /// <param name="user">The toolbox user</param>
        /// <param name="profilerOptions">The profiler options</param>
        /// <returns>List of resulting chemicals.</returns>
        IEnumerable<IChem> Group(IChem target, Guid profilerGuid, IEnumerable<string> sources, CancellationToken token, IToolboxUser user, string profilerOptions = null);


        /// <summary>
        /// Returns the list of info of the metabolism loader.
        /// </summary>
        IEnumerable<IMetabolismToolboxObjectInfo> GetSimulators(bool applyDefaultPolicy);

        /// <summary>
        /// The guid of the simulator.
        /// </summary>
        /// <param name="simulatorGuid">Simulator identifier</param>
        /// <returns></returns>
        IMetabolismToolboxObjectInfo GetSimulator(Guid simulatorGuid);

        /// <summary>
        /// Computes the simulator metabolism from one initial chemical to produce 
        /// a list of metaoblites chemicals.
        /// </summary>
        /// <param name="chemical">The target chemical.</param>
        /// <param name="simulator">The metabolism provider</param>
        /// <param name="token">The cancellation token</param>
        /// <param name="user">The toolbox user</param>
        TbMetabolismResult GetMetabolitesOf(IChem chemical,
            IMetabolismToolboxObjectInfo simulator, CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Returns the list of QSARS.
        /// These are the qsars present in toolbox options, the default
        /// policy is about if we want only default (true) or everything (false).
        /// </summary>
        /// <param name="applyDefaultPolicy">Apply or not the default policy. True means only default are returned.</param>
        /// <returns>List of info </returns>
        IEnumerable<IQsarToolboxObjectInfo> GetQsars(bool applyDefaultPolicy);

        /// <summary>
        /// Retrives all the qsar that match the position in their
        /// property Position. The clients sends the position and retrives
        /// a list of all the qsars with such position.
        /// </summary>
        /// <param name="position">The RigidPath position</param>
        /// <param name="applyDefaultPolicy">Sets the policy, if true, 
        /// only qsar defalts are assigned.</param>
        IEnumerable<IQsarToolboxObjectInfo> GetQsarsAtPosition(IRigidPath position, bool applyDefaultPolicy);

        /// <summary>
        /// Performs the actual calculation of the qsar for molecule.
        /// </summary>
        /// <param name="qsarGuid">The qsar identifier</param>
        /// <param name="chemical">The molecule</param>
        /// <param name="token">he cancellation token</param>
        /// <param name="user">The toolbox user</param>
        IPredictionDataPoint PredictByQsar(Guid qsarGuid, IChem chemical, CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Will qerify if the endpoint.domain does exists and if so
        /// returns the status of the querying molecule.
        /// 
        /// This domain, is the qmrf.domain. That means, if the parameter
        /// is not found, a TbDomain Status.NonApplicability is returned.
        /// The client will then check if that is intended and the report 
        /// is not created.
        /// </summary>
        /// <param name="qsarGuid">The unique guid of the domain</param>
        /// <param name="chemical">The chemical</param>
        /// <param name="token">The cancellation token</param>
        /// <param name="user">The toolbox user</param>
        TbDomainStatus CheckQsarDomain(Guid qsarGuid, IChem chemical, CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Returns the list of Workflows,
        /// </summary>
        /// <returns>List of info </returns>
        IEnumerable<IWorkflowToolboxObjectInfo> GetWorkflows();

        /// <summary>
        /// Performs the actual calculation of one chemical for a workflow.
        /// </summary>
        /// <param name="workflowGuid">The workflow identifier</param>
        /// <param name="bootstrapperId">The qsar bootstrapper identifier</param>
        /// <param name="chemical">The molecule</param>
        /// <param name="token">he cancellation token</param>
        /// <param name="user">The toolbox user</param>
        /// <param name="status">The workflow status</param>
        IPredictionDataPoint ExecuteWorkflowForOneChemical(Guid workflowGuid, int bootstrapperId, IChem chemical, CancellationToken token, IToolboxUser user, out WorkflowStatus status);

        /// <summary>
        /// Return the complete RigidPath collection beloging to the
        /// Endpoints summary
        /// </summary>
        IEnumerable<IRigidPath> GetEndpointTree();

        /// <summary>
        /// This methods returns the endpoint terms implemented/assigned per one RigidPath.
        /// This method is intented to return the complete at once the list
        /// of terms. The method is intended to return the
        /// possible <paramref name="endpoint"/> terms(Routepath) collection
        /// avaiable for this <paramref name="rigidPath"/> selection.
        /// </summary>
        /// <param name="position">The position as RigidPath object type</param>
        /// <returns>Endpoint term</returns>
        IEnumerable<string> GetEndpointsAtPosition( IRigidPath position);


        /// <summary>
        /// This methods returns the units of all the unique DataPoints contained
        /// in the server datapoints that share the same rigid and route path.
        /// This methods help to Client to find the list of all the Data Points of one endpoint,
        /// in the collection of all the units implemented for this endpoints along with
        /// its datapoints collection instances.
        /// </summary>
        /// <param name="position">Method do not have any action if its empty of nored stredr. Given rigidpath position</param>
        /// <param name="endpoint">Method do not have any action if its empty of nored stredr. Given endpoint</param>
        /// <returns>All the unique units expressed by the </returns>
        IEnumerable<IUnitInfo> GetDataUnitsAtPosition(IRigidPath position, string endpoint);


        /// <summary>
        /// Gets all the data available on the server associated to the chemical. <paramref name="token"/>
        /// is used for cancelling calculator operation. The restrictions allow finely grained adjustment
        /// about which restricted data chems must show. <paramref name="user"/> is used for the restriced policy
        /// check to adjusment the D_estado_tecnico proeprty. 
        /// </summary>
        /// <param name="chemical">The query chemical</param>
        /// <param name="restrictions">From the desired to the best effort</param>
        /// <param name="token">The cancellation token.</param>
        /// <param name="user">Toolbox user client</param>
        IEnumerable<IDataPoint> GetData(IChem chemical, IDesignation restrictions,CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Gets all the data available on the server associated to the chemical. <paramref name="token"/>
        /// is used for cancelling calculator operation. 
        /// </summary>
        /// <param name="chemical">The query chemical</param>
        /// <param name="token">The cancellation token.</param>
        /// <param name="user">Toolbox user client</param>
        IEnumerable<IDataPoint> GetAllData(IChem chemical, CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Returns only PositionalData, not Qsars, requires lots of resourcesand difussion
        /// uses lots of resources
        /// </summary>
        /// <param name="DataIds"></param>
        /// <param name="token"></param>
        /// <param name="user"></param> // THIS IS DISTRIBUTED COMMUNICATION +900 ms  PER CALL DON'T USE IT !!
        IEnumerable<IPositionalData> GetDataByIds(IEnumerable<int> DataIds, CancellationToken token, IToolboxUser user);

        /// <summary>
        /// Return the actual toolbox object info of one object
        /// </summary>
        /// <param name="objectGuid">The guid of the object</param>
        /// <returns></returns>
        public IToolboxObjectInfo GetObjectInfo(Guid objectGuid);

        /// <summary>
        /// Returns the toolbox version string
        /// </summary>
        string GetToolboxVersion();

        /// <summary>
        /// Returns the hashcode of one toolbox object which is currently
        /// being included by clients request.
        /// </summary>
        /// <param name="objectGuid">The object guid</param>
        /// <returns>Hascode integer</returns>
        int? GetObjectHash(Guid objectGuid);


        /// <summary>
        /// Creates the report of a Qsar prediction.
        /// This report implies an ECHA and REACH endpoint.
        /// Given a chemical, a user, a comment, a qsarGuid.
        /// </summary>
        /// <param name="chemical">The query chemical</param>
        /// <param name="qsarId">The guid of the Qsar</param>
        /// <param name="comment">Previously captured user's comment</param>
        /// <param name="token">The cancellation token.</param>
        /// <param name="user">Toolbox user client</param>
        /// <param name="clientSource">Toolbox can be called from dektop or from the webAPI resource</param>
        ReportResult ReportQsarPrediction(IChem chemical, Guid qsarId, string comment,  CancellationToken token, IToolboxUser user, ClientSource clientSource);

        /// <summary>
        /// Creates the report of a Workflow.
        /// This report implies an ECHA and REACH endpoint.
        /// Given a chemical, a user, a comment, a bootstrapper id key, a workflow guid.
        /// </summary>
        /// <param name="chemical">The query chemical</param>
        /// <param name="bootrstrapperId">The qsar bootstrapper id</param>
        /// <param name="workflowId">The guid of the workfow</param>
        /// <param name="comment">Previously captured user's comment</param>
        /// <param name="token">The cancellation token.</param>
        /// <param name="user">Toolbox user client</param>
        /// <param name="clientSource">Toolbox can be called from dektop or from the webAPI resource</param>
        ReportResult ReportWorkflowPrediction(IChem chemical, int bootrstrapperId, Guid workflowId, string comment, CancellationToken token, IToolboxUser user, ClientSource clientSource);

        /// <summary>
        /// Creates the QMRF report of a Qsar.
        /// </summary>
        /// <param name="qsarId">The guid of the Qsar</param>
        /// <param name="token">The cancellation token.</param>
        /// <param name="user">Toolbox user client</param>
        QmrfReportResult  ReportQmrf(Guid qsarId, CancellationToken token, IToolboxUser user);


        /// <summary>
        /// Returns a result of executing an <see cref="ExtraAction">Extra Action</see> on the server
        /// </summary>
        /// <param name="objectGuid">Unique guid of the object used for the action</param>
        /// <param name="command">Command to distinguish between action results</param>
        /// <param name="payload">Dynamic input</param>
        /// <param name="chemical">The chemical object</param>
        /// <param name="extraInfo">Interface to <see cref="IExtraAction"/> object that will be executed</param>
        /// <param name="token">Client Toolbox cancellation token for action</param>
        /// <param name="user">Client Toolbox user</param>
        ExtraActionResult ExecuteExtraAction(Guid objectGuid, int command, string payload, IChem chemical, ExtraActionInfo extraInfo,
            CancellationToken token, IToolboxUser user);
    }
}
