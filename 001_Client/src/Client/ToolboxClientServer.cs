/*
 * Adapts the Toolbox client to the IToolboxServer interface that tasks and workflows call, so each
 * server request runs through the client session. Most methods wrap their arguments into a session
 * API parameters object and pass it to CallSessionApi. That helper runs the asynchronous session
 * call on a thread-pool thread and blocks until it finishes, so callers get plain synchronous
 * results. Catalogue lookups such as calculators, profilers, QSARs, domains, simulators and
 * sources are read straight from the cached IToolboxClient lists, optionally filtered through the
 * policy service. Nothing that touches TbClient can proceed until the static InitializationDone
 * flag is set. A few methods open WPF dialogs or bring the main window forward through the
 * application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommonServiceLocator;
using ClientServer.Properties;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree.Helpers;
using RENDALOR.Toolbox.CS.Declarations.QA;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Calculators;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ExtraActions;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Metabolism;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.QueryTool;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Qsars;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Workflows;
using RENDALOR.Toolbox.CS.Declarations.Source;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Dialogs;
using RENDALOR.UoM.Interfaces;
using ClientServer.Server;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Client.Declarations.Services;
using Toolbox.Client.Declarations.Services.Policies;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;
using Toolbox.General;
using Toolbox.General.Chemical;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.ExtraAction;
using Toolbox.General.IUCLID;
using Toolbox.General.Metabolism;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;
using Toolbox.General.Relevancy;
using Toolbox.General.Reporting.Content;
using Toolbox.General.Server;
using Toolbox.General.Substance.QA;
using Toolbox.General.System;
using Toolbox.General.Tools;
using Toolbox.General.User;
using Toolbox.General.Workflows;
using Toolbox.Infrastructure.Services;
using Toolbox.Shared;
using Toolbox.Shared.Session.SessionAPIParameters.ChemicalSearch;
using Toolbox.Shared.Session.SessionAPIParameters.Domain;
using Toolbox.Shared.Session.SessionAPIParameters.Reporting;
using Toolbox.Shared.ToolboxObjectsMetadata;
using Toolbox.UI.WPF.Dialogs.ChemicalListExplorer;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Profiling;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Export;
using Toolbox.UI.WPF.Dialogs.SelectEndpoint;
using RENDALOR.StructureMap2;
using Lamar;

namespace ClientServer
{
	public class ToolboxClientServer : IToolboxClientSerever, IToolboxServer
	{
		#region service initialization

		/// <summary>
		/// Static, so it is shared by every instance. The TbClient getter waits for it to become
		/// true before it first resolves the client.
		/// </summary>
		public static bool InitializationDone { get; set; }

		/// <summary>
		/// Caches the resolved client. Once set, later reads skip both the initialization wait and
		/// the container lookup.
		/// </summary>
		private IToolboxClient _tbClient;

		/// <summary>
		/// On first use this blocks the calling thread, polling every 50 ms until
		/// InitializationDone is true. After 6000 polls (6000 × 50 ms = 300 s, the five minutes in
		/// the message) it throws TimeoutException. After that it resolves the client once from the
		/// container and caches it.
		/// </summary>
		private IToolboxClient TbClient
		{
			get
			{
				if (_tbClient != null) // do not acces to container -> very slow
					return _tbClient;
				int i = 0;
				while (!InitializationDone)
				{
					System.Threading.Thread.Sleep(50);
					i++;
					if (i > 6000) throw new TimeoutException("Initializatin not finished in 5 min!?");
				}
				this._tbClient = StructureMapContainer.Container.GetInstance<IToolboxClient>();
				return this._tbClient;
			}
		}

		/// <summary>
		/// Lazily resolved from the service locator on first access and cached. Unlike TbClient,
		/// resolving it does not wait for InitializationDone.
		/// </summary>
		private IToolboxPolicyService _policies;

		private IToolboxPolicyService Policies
		{
			get
			{
				if (this._policies == null) // do not acces to container -> very slow
					this._policies = ServiceLocator.Current.GetInstance<IToolboxPolicyService>();

				return this._policies;
			}
		}

		#endregion

		/// <summary>
		/// Resolved eagerly in the constructor, so the container must already be able to supply
		/// IFamilyGroup when this class is created. It serves the local unit lookups and metadata
		/// formatting without any session call.
		/// </summary>
		private readonly IFamilyGroup _unitsInfo;

		public ToolboxClientServer()
		{
			_unitsInfo = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
		}

		#region IToolboxServer Members

		/// <summary>
		/// Gives the new task this instance and the shared client, so it can call back into the
		/// server. Reading TbClient here can block until initialization finishes.
		/// </summary>
		public ITbWorkTask GetTask(string taskCaption, ICondition condition, System.Threading.CancellationToken token, IToolboxUser user,
            int maxProgress, bool meaningfulProgress)
		{
			return new ClientWorkTask(taskCaption, condition, token, user, this.TbClient, this, maxProgress, meaningfulProgress);
		}

		/// <summary>
		/// Read from the live client options on every access, so changes made later to the client
		/// options show up in subsequent formatting.
		/// </summary>
		public ToolboxFormatOptions FormatOptions
		{
			get
			{
				return this.TbClient.ClientOptions.FormatOptions;
			}
		}

		#region SearchChemicals

		/// <summary>
		/// The SMARTS query is sent with the condition, and the returned chemicals are wrapped
		/// together with the server's message so callers can show why a search found little or
		/// nothing.
		/// </summary>
		public ISearchChemResult SearchBySmarts(ICondition condition, string smarts, IToolboxUser user)
		{
			var smartsParams = new SearchBySmartsAPIParameters(condition,smarts);

			var result= this.CallSessionApi<SearchBySmartsAPIParameters, SearchBySmartsAPIResult>(smartsParams);
			return new SearchTaskChemResult(result.ResultChemicals)
			{
				Message = result.Message,
			};
		}

		/// <summary>
		/// Builds the same result shape as SearchBySmarts: chemicals plus the server message. Only
		/// the condition and SMILES go into the request parameters.
		/// </summary>
		public ISearchChemResult SearchBySmiles(ICondition condition, string smiles, IToolboxUser user, bool addNotFound = false)
		{
			var smilesParams = new SearchBySmilesAPIParameters(condition, smiles);

			var result = this.CallSessionApi <SearchBySmilesAPIParameters, SearchBySmilesAPIResult>(smilesParams);
			return new SearchTaskChemResult(result.ResultChemicals)
			{
				Message = result.Message,
			};
		}

		/// <summary>
		/// The CAS number travels as an int, while the IUCLID CAS search below takes a long.
		/// </summary>
		public IEnumerable<IChem> SearchByCas(ICondition condition, int cas, IToolboxUser user)
		{
			var casParams = new SearchByCasAPIParameters(condition, cas);

			var r=this.CallSessionApi<SearchByCasAPIParameters, SearchByCasAPIResult>(casParams);
			return r.ResultChemicals;
		}

		public IEnumerable<IChem> SearchByEcNumber(ICondition condition, long ecnumber, IToolboxUser user)
		{
			var ecNumberParams = new SearchByEcNumberAPIParameters(condition, ecnumber);

			var r=this.CallSessionApi<SearchByEcNumberAPIParameters, SearchByEcNumberAPIResult>(ecNumberParams);

			return r.ResultChemicals;
		}

		public IEnumerable<IChem> SearchByCasSmiles(ICondition condition, int cas, string smiles, IToolboxUser user)
		{
			var casSmilesParams = new SearchByCasSmilesAPIParameters(condition, cas, smiles);

			var r=this.CallSessionApi<SearchByCasSmilesAPIParameters, SearchByCasSmilesAPIResult>(casSmilesParams);
			return r.ResultChemicals;
		}

		/// <summary>
		/// The name options are sent with the name, so how names are matched is decided by the
		/// session method, not here.
		/// </summary>
		public IEnumerable<IChem> SearchByName(ICondition condition, string chemName, IToolboxUser user, SearchNameOptions options)
		{
			var byNameParams = new SearchByNameAPIParameters(condition, chemName, options);

			var r=CallSessionApi<SearchByNameAPIParameters, SearchByNameAPIResult>(byNameParams);
			return r.ResultChemicals;
		}

		/// <summary>
		/// All IUCLID searches share IUCLIDSearchResult as their result type. They differ only in
		/// which parameters object carries the criteria next to the common IUCLIDSearchParams.
		/// </summary>
		public IEnumerable<IChemIUCLID> IUCLIDSearchEntity(IUCLIDSearchParams parameters, RENDALOR.SearchQuery.IUCLID.IUCLIDTargetSearch entity)
        {
			IUCLIDSearchEntityParameters apiParameters = new IUCLIDSearchEntityParameters(entity, parameters);
            var apiResult = CallSessionApi<IUCLIDSearchEntityParameters, IUCLIDSearchResult>(apiParameters);
			return apiResult.ResultChemicals;
        }

		public IEnumerable<IChemIUCLID> IUCLIDSearchSubstanceType(IUCLIDSearchParams parameters, RENDALOR.SearchQuery.IUCLID.SearchSubstanceType type)
        {
            var apiParameters = new IUCLIDSearchSubstanceTypeParameters(type, parameters);
            var apiResult = CallSessionApi<IUCLIDSearchSubstanceTypeParameters, IUCLIDSearchResult>(apiParameters);

            return apiResult.ResultChemicals;
        }

        public IEnumerable<IChemIUCLID> IUCLIDSearchSmiles(IUCLIDSearchParams parameters, string smiles, bool isSubfragmentSearch)
        {
            IUCLIDSearchSmilesParameters apiParameters = new IUCLIDSearchSmilesParameters(smiles, isSubfragmentSearch, parameters);
			var apiResult = CallSessionApi<IUCLIDSearchSmilesParameters, IUCLIDSearchResult>(apiParameters);
			return apiResult.ResultChemicals;
		}

		public IEnumerable<IChemIUCLID> IUCLIDSearch(IUCLIDSearchParams parameters)
        {
            IUCLIDSearchParametersData apiParameters = new IUCLIDSearchParametersData(parameters);
			var apiResult = CallSessionApi<IUCLIDSearchParametersData, IUCLIDSearchResult>(apiParameters);
			return apiResult.ResultChemicals;
		}

        public IEnumerable<IChemIUCLID> IUCLIDSearchNames(IUCLIDSearchParams parameters, IEnumerable<string> names)
        {
            IUCLIDSearchNamesParameters apiParameters = new IUCLIDSearchNamesParameters(names, parameters);
			var apiResult = CallSessionApi<IUCLIDSearchNamesParameters, IUCLIDSearchResult>(apiParameters);

			return apiResult.ResultChemicals;
		}

        public IEnumerable<IChemIUCLID> IUCLIDSearchCas(IUCLIDSearchParams parameters, long cas)
        {
            IUCLIDSearchCasParameters apiParameters = new IUCLIDSearchCasParameters(cas, parameters);
			var apiResult = CallSessionApi<IUCLIDSearchCasParameters, IUCLIDSearchResult>(apiParameters);
			return apiResult.ResultChemicals;
		}

        public IEnumerable<IChemIUCLID> IUCLIDSearchEC(IUCLIDSearchParams parameters, long ec)
        {
            IUCLIDSearchECParameters apiParameters = new IUCLIDSearchECParameters(ec, parameters);
			var apiResult = CallSessionApi<IUCLIDSearchECParameters, IUCLIDSearchResult>(apiParameters);
			return apiResult.ResultChemicals;
		}

        /// <summary>
        /// Either bound may be null. Both bounds and the unit string are passed through unchanged,
        /// so any interpretation of a missing bound happens on the session side.
        /// </summary>
        public IEnumerable<IChemIUCLID> IUCLIDSearchTypicalConcentration(IUCLIDSearchParams parameters, float? minValue, float? maxValue, string unit)
        {
            IUCLIDSearchTypicalConcentrationParameters apiParameters = new IUCLIDSearchTypicalConcentrationParameters(minValue, maxValue, unit, parameters);
			var apiResult = CallSessionApi<IUCLIDSearchTypicalConcentrationParameters, IUCLIDSearchResult>(apiParameters);
			return apiResult.ResultChemicals;
		}

        public IEnumerable<IChemIUCLID> IUCLIDSearchConcentrationRange(IUCLIDSearchParams parameters, float? minValue, float? maxValue, string unit, IToolboxUser user)
        {
            IUCLIDSearchConcentrationRangeParameters apiParameters = new IUCLIDSearchConcentrationRangeParameters(minValue, maxValue, unit, parameters);
			var apiResult = CallSessionApi<IUCLIDSearchConcentrationRangeParameters, IUCLIDSearchResult>(apiParameters);
			return apiResult.ResultChemicals;
		}


		#endregion

		/// <summary>
		/// Merges databases and inventories into one sequence. Union removes items that are equal
		/// by the equality SubstanceSource defines and yields them lazily, so the client lists are
		/// read when the result is enumerated.
		/// </summary>
		public IEnumerable<ISubstanceSourceExtended> GetSources()
		{
			var databases =
				this.TbClient.Databases.Select(x => new SubstanceSource(x));

			var inventories =
				this.TbClient.Inventories.Select(x => new SubstanceSource(x));

			return databases.Union(inventories);
		}

		/// <summary>
		/// The session returns only source names. These are matched case-insensitively against the
		/// local source list, so a returned "dbA" selects a source named "DBA". Names that match no
		/// local source are silently dropped.
		/// </summary>
		public IEnumerable<ISubstanceSource> GetRelevantDatabases(IRigidPath rigidPath, string endpoint)
		{
			var apiParameters = new GetRelevantDatabasesAPIParameters(new RigidPath(rigidPath, false), endpoint);

			var relevantResult = CallSessionApi<GetRelevantDatabasesAPIParameters, GetRelevantDatabasesAPIResult>(apiParameters);

			var databases = this.GetSources();
			return databases.Where(s => relevantResult.Sources.Any(
				a => s.Name.Equals(a, StringComparison.InvariantCultureIgnoreCase)));
		}

		/// <summary>
		/// Only the source's name identifies it in the request; no other property of the source is
		/// sent.
		/// </summary>
		public IEnumerable<IChem> GetSourceIds(ICondition condition, ISubstanceSourceExtended source)
		{
			var apiParams = new NonSessionSourceSubstancesIdsParameters(condition, source.Name);
			var apiResult = CallSessionApi<NonSessionSourceSubstancesIdsParameters, NonSessionSourceSubstancesIdsResult>(apiParams);

			return apiResult.ChemicalIds;
		}

		/// <summary>
		/// Only the target's Id is sent, with the profiler guid, source names and optional options
		/// string.
		/// </summary>
		public IEnumerable<IChem> Group(IChem target, Guid profilerGuid, IEnumerable<string> sources, System.Threading.CancellationToken token, IToolboxUser user, string profilerOptions = null)
		{
			var apiParams = new GroupApiParameters(target.Id, profilerGuid, sources, profilerOptions);
			var apiResult = CallSessionApi<GroupApiParameters, GroupApiResult>(apiParams);

			return apiResult.Chemicals;
		}

		/// <summary>
		/// Both the problem text and the chemical come from the same session result. Callers should
		/// inspect problem rather than rely on the return value alone to detect a failed creation.
		/// </summary>
		public IChem CreateChem(string nonCanonicSmiles, IToolboxUser user, out string problem)
		{
			var createChemicalAPIParameters = new CreateChemicalAPIParameters(nonCanonicSmiles);

			var createResult = CallSessionApi<CreateChemicalAPIParameters, CreateChemicalAPIResult>(createChemicalAPIParameters);
			problem = createResult.Problem;
			return createResult.Chem;
		}

		/// <summary>
		/// Resolved locally from the unit family group, with no session round trip.
		/// </summary>
		public IUnitInfo GetUnitInfo(string unit)
		{
			return _unitsInfo.Unit(unit);
		}

		public IUnitFamily GetUnitFamily(string familyName)
		{
			return _unitsInfo.FamilyByName(familyName);
		}

		public IEnumerable<string> GetMetaDataLabels(IRigidPath rigidPath, string endpoint)
		{
			var apiParams = new GetMetaDataLabelsApiParameters(rigidPath, endpoint);
			var apiResult = CallSessionApi<GetMetaDataLabelsApiParameters, GetMetaDataLabelsApiResult>(apiParams);

			return apiResult.MetaDataLabels;
		}

		public IEnumerable<string> GetMetaDataValues(IRigidPath rigidPath, string endpoint, string metadataLabel)
		{
			var apiParams = new GetMetaDataValuesApiParameters(rigidPath, metadataLabel, endpoint);

			var apiResult = CallSessionApi<GetMetaDataValuesApiParameters, GetMetaDataValuesApiResult>(apiParams);

			return apiResult.MetaDataValues;
		}

		/// <summary>
		/// Formats locally, using the shared unit information and the current FormatOptions.
		/// </summary>
		public Dictionary<string, string> GetFormatedMetadata(IDescription description, IData aDataData)
		{
			return DataValueTools.MetaDataDictionary(description, aDataData, _unitsInfo, FormatOptions);
		}

		/// <summary>
		/// Wraps the id without contacting the server, so an id that refers to no chemical is not
		/// detected here.
		/// </summary>
		public IChem GetChemicalById(Guid chemId)
		{
			return new TaskChem(chemId);
		}

		/// <summary>
		/// Chemical-based requests re-wrap the argument as TaskChem, so any IChem implementation
		/// can be sent in the parameters object.
		/// </summary>
		public string GetSmiles(IChem chemical)
		{
			var apiParams = new GetSmilesAPIParameters(new TaskChem(chemical));
			var apiResult = CallSessionApi<GetSmilesAPIParameters, GetSmilesAPIResult>(apiParams);
			return apiResult.Smiles;
		}

		public long GetCas(IChem chemical)
		{
			var apiParams = new GetCasAPIParameters(new TaskChem(chemical));
			var apiResult = CallSessionApi<GetCasAPIParameters, GetCasAPIResult>(apiParams);
			return apiResult.Cas;
		}

		public IEnumerable<string> GetNames(IChem chemical, IToolboxUser user)
		{
			var apiParams = new GetChemicalNamesAPIParameters(new TaskChem(chemical));
			var apiResult = CallSessionApi<GetChemicalNamesAPIParameters, GetChemicalNamesAPIResult>(apiParams);
			return apiResult.ChemNames;
		}


		/// <summary>
		/// The session-side relation is converted to the API enumeration through ToApiRelation
		/// before it is returned.
		/// </summary>
		public CasSmiRelation GetCasSmiRelation(IChem chemical, IToolboxUser user)
		{
			var apiParams = new GetCasSmilesRelationAPIParameters(new TaskChem(chemical));
			var apiResult = CallSessionApi <GetCasSmilesRelationAPIParameters, GetCasSmilesRelationAPIResult>(apiParams);
			return apiResult.Relation.ToApiRelation();
		}

		public SubstanceType GetSubstanceType(IChem chemical, IToolboxUser user)
		{
			var apiParams = new GetSubstanceTypeApiParameters(new TaskChem(chemical));
			var apiResult = CallSessionApi<GetSubstanceTypeApiParameters, GetSubstanceTypeApiResult>(apiParams);
			return apiResult.SubstanceType;
		}

		/// <summary>
		/// With the policy applied, calculators are filtered by caption through
		/// IsObjectNameAllowed. The other catalogue getters use ApplyObjectScopePolicies with a
		/// scope. The Where is lazy, so the policy check runs while the caller enumerates.
		/// </summary>
		public IEnumerable<IToolboxCalculatorInfo> GetCalculators(bool applyDefaultPolicy)
		{
			if (applyDefaultPolicy)
			{
				return this.TbClient.Calculators.Where(x => this.Policies.IsObjectNameAllowed(x.Caption));
			}
			else
			{
				return this.TbClient.Calculators;
			}
		}

		/// <summary>
		/// Returns null when no calculator has the guid. With duplicate guids, the first in client
		/// order wins. The other Get-by-guid lookups below behave the same way.
		/// </summary>
		public IToolboxCalculatorInfo GetCalculator(Guid calculatorGuid)
		{
			return this.TbClient.Calculators.FirstOrDefault(x => x.Guid == calculatorGuid);
		}

		/// <summary>
		/// Calculator, chemical and target unit are each converted to their serializable wrappers
		/// before they go into the parameters object.
		/// </summary>
		public IDataPoint CalcInUnit(IToolboxCalculatorInfo calc, IChem chemical, IUnitInfo targetUnit, System.Threading.CancellationToken token, IToolboxUser user)
		{
			var calcCovered= new CalculatorToolboxObjectInfo(calc);
			var chem = new TaskChem(chemical);
			var unit = new SerializableUnitInfo(targetUnit);
			var apiParams = new CalcInUnitAPIParameters(calcCovered,chem,unit);
			var calcRes =CallSessionApi <CalcInUnitAPIParameters, CalcInUnitAPIResult>(apiParams);

			return calcRes.DataPoint;
		}

		/// <summary>
		/// Forwards to the overload with options set to null.
		/// </summary>
		public IDataPoint Calculate(IToolboxCalculatorInfo calc, IChem chemical, System.Threading.CancellationToken token, IToolboxUser user)
		{
			return Calculate(calc, chemical, token, null, null);
		}

		public IDataPoint Calculate(IToolboxCalculatorInfo calc, IChem chemical, System.Threading.CancellationToken token, IToolboxUser user, string options)
		{
			var calcCovered = new CalculatorToolboxObjectInfo(calc);
			var chem =new TaskChem(chemical);
			var apiParams = new CalculateAPIParameters(calcCovered, chem, options);
			var calcRes= CallSessionApi < CalculateAPIParameters, CalculateAPIResult> (apiParams);
			return calcRes.DataPoint;
		}

		public IEnumerable<IProfilerToolboxObjectInfo> GetProfilers(bool applyDefaultPolicy)
		{
			if (applyDefaultPolicy)
			{
				return Policies.ApplyObjectScopePolicies(TbClient.Profilers, ToolboxObjectScope.Profiler);
			}
			else
			{
				return this.TbClient.Profilers;
			}
		}

		public IProfilerToolboxObjectInfo GetProfiler(Guid profilerGuid)
		{
			return this.TbClient.Profilers.FirstOrDefault(x => x.Guid == profilerGuid);
		}

		public IDomainToolboxObjectInfo GetDomain(Guid domainGuid)
		{
			return this.TbClient.Domains.FirstOrDefault(x => x.Guid == domainGuid);
		}

		public TbDomainStatus CheckDomain(Guid domainGuid, IChem chemical, System.Threading.CancellationToken token, IToolboxUser user)
		{
			var apiParams = new CheckDomainApiParameters(new TaskChem(chemical), domainGuid);
			var apiresult = CallSessionApi<CheckDomainApiParameters, CheckDomainApiResult>(apiParams);
			return apiresult.DomainStatus;
		}

		public IMetabolismToolboxObjectInfo GetMetabolism(Guid profilerGuid)
		{
			return this.TbClient.Metabolisms.FirstOrDefault(x => x.Guid == profilerGuid);
		}

		/// <summary>
		/// Shares the request type with GetCategoriesOfPackage. This method returns the flat
		/// AllCategories list, while the package variant returns the guid-keyed Categories
		/// dictionary from the same kind of result.
		/// </summary>
		public IEnumerable<string> GetCategoriesOf(IChem chemical, IProfilerToolboxObjectInfo profiler,
			System.Threading.CancellationToken token, IToolboxUser user, string options = null, IMetabolismToolboxObjectInfo metabolism = null)
		{
            var apiParams = new GetCategoriesForASingleChemicalStatelessAPIParameters(new TaskChem(chemical),
                                    profiler, options, metabolism);
			var apiResult = CallSessionApi<GetCategoriesForASingleChemicalStatelessAPIParameters, GetCategoriesForASingleChemicalStatelessAPIResult>(apiParams);
			return apiResult.AllCategories;
		}

		public Dictionary<Guid, List<string>> GetCategoriesOfPackage(IChem chemical, IMetabolismToolboxObjectInfo metabolism,
																	IProfilerToolboxObjectInfo profiler, System.Threading.CancellationToken token, IToolboxUser user, string profOptions = null)
		{
			var apiParams = new GetCategoriesForASingleChemicalStatelessAPIParameters(new TaskChem(chemical), profiler, profOptions, metabolism);
			var apiResult = CallSessionApi<GetCategoriesForASingleChemicalStatelessAPIParameters, GetCategoriesForASingleChemicalStatelessAPIResult>(apiParams);
			return apiResult.Categories;
		}


		/// <summary>
		/// Answers without any session call and returns an empty string for every profiler and
		/// category.
		/// </summary>
		public string GetCategoryLiterature(Guid profilerGuid, string category)
		{
			return string.Empty;
		}



		/// <summary>
		/// Simulators are the client's metabolism list. With the policy applied, that list is
		/// filtered under the Simulator scope.
		/// </summary>
		public IEnumerable<IMetabolismToolboxObjectInfo> GetSimulators(bool applyDefaultPolicy)
		{

			if (applyDefaultPolicy)
			{
				return Policies.ApplyObjectScopePolicies(TbClient.Metabolisms, ToolboxObjectScope.Simulator);
			}
			else
			{
				return this.TbClient.Metabolisms;
			}
		}

		public IMetabolismToolboxObjectInfo GetSimulator(Guid simulatorGuid)
		{
			return this.TbClient.Metabolisms.FirstOrDefault(x => x.Guid == simulatorGuid);
		}

		public TbMetabolismResult GetMetabolitesOf(IChem chemical, IMetabolismToolboxObjectInfo simulator, System.Threading.CancellationToken token, IToolboxUser user)
		{
			var apiParams = new GetMetabolitesOfAPIParameters(simulator, new TaskChem(chemical));

			var result = CallSessionApi <GetMetabolitesOfAPIParameters, GetMetabolitesOfAPIResult>(apiParams);
			return result.MetabolismResult;
		}

		/// <summary>
		/// Keeps only entries whose SourceType is Database, so any other kind present in the
		/// client's database list is left out. GetInventories filters its list the same way for
		/// Inventory.
		/// </summary>
		public IEnumerable<IToolboxSourceObjectInfo> GetDatabases()
		{
			return this.TbClient.Databases.Where(d => d.SourceType == SubstanceSourceType.Database);
		}

		public IEnumerable<IToolboxSourceObjectInfo> GetInventories()
		{
			return this.TbClient.Inventories.Where(d => d.SourceType == SubstanceSourceType.Inventory);
		}

		/// <summary>
		/// Collects rigid paths in depth-first pre-order, starting from each root producer that is
		/// an ITreeNodeEndpoint. Roots of other kinds are skipped entirely.
		/// </summary>
		public IEnumerable<IRigidPath> GetEndpointTree()
		{
			List<IRigidPath> relevants = new List<IRigidPath>();
            foreach (var rootNode in TbClient.StaticProducers.RootProducers)
			{
                if (rootNode is ITreeNodeEndpoint root) FillEndpointTree(relevants, root);
			}
			return relevants;
		}

		/// <summary>
		/// Adds the node's path and then recurses only into children that are
		/// ITreeNodePredefinedEndpoint. A child of another kind is not descended into, so its whole
		/// subtree is absent. Example: root A with children B (predefined) and C (other), where C
		/// has predefined child D, yields [A, B]. The cast to IResultProducer throws if a node does
		/// not implement it.
		/// </summary>
		private static void FillEndpointTree(ICollection<IRigidPath> relevants, ITreeNodeEndpoint endpoint)
		{
			relevants.Add(endpoint.RigidPath);
			foreach (var child in ((IResultProducer)endpoint).ChildNodes)
			{
				if (child is ITreeNodePredefinedEndpoint ep) FillEndpointTree(relevants, ep);
			}
		}

		public IEnumerable<string> GetEndpointsAtPosition(IRigidPath position)
		{
			GetEndpointsAtPositionParameters apiParams = new GetEndpointsAtPositionParameters(position);
			var apiresult= CallSessionApi<GetEndpointsAtPositionParameters, GetEndpointsAtPositionResult>(apiParams);
			return apiresult.Endpoints;
		}

		public IEnumerable<IUnitInfo> GetDataUnitsAtPosition(IRigidPath position, string endpoint)
		{
			GetDataUnitsForPathApiParameters apiParams = new GetDataUnitsForPathApiParameters(position, endpoint);
			var apiresult = CallSessionApi<GetDataUnitsForPathApiParameters, GetDataUnitsForPathApiResult>(apiParams);
			return apiresult.Units;
		}

		/// <summary>
		/// The restrictions are copied into a Designation so they can be sent in the parameters
		/// object.
		/// </summary>
		public IEnumerable<IDataPoint> GetData(IChem chemical, IDesignation restrictions, System.Threading.CancellationToken token, IToolboxUser user)
		{
			GetDataApiParameters apiParams = new GetDataApiParameters(new TaskChem(chemical), new Designation(restrictions));

			var result = CallSessionApi <GetDataApiParameters, GetDataApiResult> (apiParams);
			return result.DataPoints;
		}

        /// <summary>
        /// Sends a freshly constructed Designation as the restriction through GetData.
        /// </summary>
        public IEnumerable<IDataPoint> GetAllData(IChem chemical, System.Threading.CancellationToken token, IToolboxUser user)
		{
			return GetData(chemical, new Designation(), token, user);
		}

		/// <summary>
		/// Throws NotSupportedException, so callers must not use it through this server.
		/// </summary>
		public IEnumerable<IPositionalData> GetDataByIds(IEnumerable<int> DataIds, CancellationToken token,
            IToolboxUser user)
		{
			throw new NotSupportedException();
		}

		public IToolboxObjectInfo GetObjectInfo(Guid objectGuid)
		{
			return TbClient.ToolboxObjects.FirstOrDefault(x => x.Guid == objectGuid);
		}

		public string GetToolboxVersion()
		{
			return "4.8.2";
		}

		/// <summary>
		/// The hash comes back as a nullable int exactly as the session returns it, so a null
		/// result passes through to the caller.
		/// </summary>
		public int? GetObjectHash(Guid objectGuid)
		{
			GetObjectHashParameters apiParams = new GetObjectHashParameters(objectGuid);
			var hashResult = CallSessionApi<GetObjectHashParameters, GetObjectHashResult>(apiParams);
			return hashResult.ObjectHash;
		}

		public IEnumerable<IQsarToolboxObjectInfo> GetQsars(bool applyDefaultPolicy)
		{
			if (applyDefaultPolicy)
			{
				return Policies.ApplyObjectScopePolicies(TbClient.Qsars, ToolboxObjectScope.Qsar);
			}
			else
			{
				return this.TbClient.Qsars;
			}
		}


		/// <summary>
		/// Workflows are returned without any policy filtering, unlike the other catalogue getters.
		/// </summary>
		public IEnumerable<IWorkflowToolboxObjectInfo> GetWorkflows()
		{
			return this.TbClient.Workflows;
		}

		/// <summary>
		/// Only the chemical's Id is sent. The workflow status reaches the caller through the out
		/// parameter, and the prediction is the return value.
		/// </summary>
		public IPredictionDataPoint ExecuteWorkflowForOneChemical(Guid workflowGuid, int bootstrapperId, IChem chemical,
            System.Threading.CancellationToken token, IToolboxUser user, out WorkflowStatus status)
		{
			var apiParams = new ExecuteWorkflowForOneChemApiParameters(bootstrapperId, workflowGuid,chemical.Id);
			var apiResult = CallSessionApi<ExecuteWorkflowForOneChemApiParameters, ExecuteWorkflowForOneChemApiResult>(apiParams);
            status = apiResult.Status;
			return apiResult.Prediction;
		}

        /// <summary>
        /// Builds a SessionApiCallBack from the parameters and token, resolves ISessionApi from the
        /// container on every call, and blocks on the task's Result. Failures therefore surface
        /// wrapped in AggregateException rather than unwrapped as in the overload below.
        /// </summary>
        private TApiResult CallSessionApi < TApiParams,TApiResult>(TApiParams apiParams, System.Threading.CancellationToken token,IToolboxUser user) where TApiParams: SessionBasicParameters where TApiResult : SessionBasicResult
		{
			var callBack = new SessionApiCallBack<TApiParams,TApiResult> (apiParams, token);

			var sessionApi= StructureMapContainer.Container.GetInstance<ISessionApi>();

			return sessionApi.ExecuteSessionMethodAsync<TApiParams,TApiResult>(apiParams, callBack).Result;
		}


		/// <summary>
		/// Runs the client's session action on a thread-pool thread and parks the caller on a
		/// manual-reset event until it completes. Exceptions are reduced to their base exception,
		/// which strips the AggregateException that Result adds. They are then rethrown on the
		/// calling thread with their original stack trace preserved.
		/// </summary>
		private TApiResult CallSessionApi<TApiParams, TApiResult>(TApiParams apiParams)
        where TApiParams : SessionBasicParameters
        where TApiResult : SessionBasicResult
		{
			// async/await needs to be called from different thread (otherwise deadlock occurs)
			TApiResult result = default(TApiResult);
			Exception error = null;
			// Manual reset keeps the event signalled once set, so WaitOne returns even if the
			// worker finishes before the caller starts waiting.
			EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset);

			Task.Run(() =>
			{
				try
				{
                    // The action caption is localized through the resource manager. The parameters
                    // object is the only caller-specific input to the call.
                    result = TbClient.ExecuteSessionActionAsync<TApiParams, TApiResult>(Lang.ResourceManager.Translate("Action.ApiCall"), null, null, apiParams, true, null).Result;
				}
				catch (Exception e)
				{
					error = e.GetBaseException();
				}
				finally
				{
					// Signalling in finally guarantees that the waiting caller is released on both
					// success and failure. Without it, an exception would leave WaitOne blocked
					// forever.
					handle.Set();
				}
			});

			handle.WaitOne();
			if (error != null)
			{
				ExceptionDispatchInfo.Capture(error).Throw();
			}
			return result;
		}

		/// <summary>
		/// When a metabolism is given, lists the parent SMILES followed by the metabolite SMILES in
		/// a dialog and takes the first selected entry. Example: parent CCO with products m1 and m2
		/// gives [CCO, m1, m2], and selecting index 2 picks m2. If the dialog is cancelled, the
		/// parent SMILES is kept. The chosen SMILES is then explained for the category.
		/// </summary>
		public void DisplayProfile(IChem chemical, string categoryName, IProfilerToolboxObjectInfo profiler, IMetabolismToolboxObjectInfo metabolism, CancellationToken token, IToolboxUser user)
        {
			// A null chemical leaves this empty, so the method returns at the emptiness check
			// without showing anything.
			string smiles = string.Empty;
			if (chemical != null)
			{
				smiles = GetSmiles(chemical);
				if (metabolism != null)
				{
					var combList = GetMetabolitesOf(chemical, metabolism, token, user).Products.Select(p => p.Value).ToList();
					if (combList != null && combList.Any())
					{
						// The parent SMILES is inserted only when it is non-empty. Otherwise the
						// dialog indices map directly onto the metabolites.
						if (!string.IsNullOrEmpty(smiles))
							combList.Insert(0, chemical != null ? smiles : string.Empty);
						var dialog = new ChemicalListExplorerDialog(combList, ExplorerOptions.AddThisAddBase);
						dialog.Title = Lang.ResourceManager.Translate("ChemicalExplorer.Title");
						dialog.Owner = Application.Current.MainWindow;
						dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
						ActiveWindowMonitor.EnsureOwnership(dialog);
						if (dialog.ShowDialog() == true)
						{
							var selected = dialog.SelectedIndices;
							if (selected != null && selected.Any())
							{
								smiles = combList[selected.First()];	// take only smiles corresponding to first selected
							}
						}
					}
				}
            }
            // Also reached when the parent has no SMILES and no metabolite was chosen.
            if (string.IsNullOrEmpty(smiles)) return;
            try
			{
				ActivateMainWindow();

				var explainer = ServiceLocator.Current.GetInstance<IToolboxExplainerService>();

				// Blocks until the explanation finishes or the token cancels. Any exception,
				// including a cancellation raised by Wait, is caught below and the method simply
				// returns.
				explainer.ExplainProfilingCategory(profiler, smiles, categoryName).Wait(token);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Runs synchronously on the UI dispatcher, so it can be called from a worker thread.
		/// Setting Topmost on and then off brings the window to the front without leaving it
		/// permanently above other windows. A missing main window is ignored.
		/// </summary>
		private static void ActivateMainWindow()
		{
			var dispatcher = Application.Current.Dispatcher;
			dispatcher.Invoke(() =>
			{
				var main = Application.Current.MainWindow;
				if (main == null)
					return;
				main.Topmost = true;
				main.Topmost = false;
				main.Activate();
			});
        }

        /// <summary>
        /// A ref parameter cannot be captured by the lambda, so the value is copied into a local,
        /// edited inside the dispatcher call, and written back only when the dialog is confirmed.
        /// On cancel, targetEndpoint is left untouched and false is returned.
        /// </summary>
        public bool EditTargetEndpoing(ref DesignationOrdered targetEndpoint, CancellationToken token)
		{
			ActivateMainWindow();
			var selectedEndpoint = targetEndpoint;
			bool accepted = Application.Current.Dispatcher.Invoke(() =>
			{
				var targetEndpointSelector = new SelectEndpointDialog2();
				if (selectedEndpoint != null)
				{
					targetEndpointSelector.SelectedEndpoint = selectedEndpoint;
				}
				targetEndpointSelector.Owner = Application.Current.MainWindow;
				targetEndpointSelector.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				bool confirmed = targetEndpointSelector.ShowDialog() == true;
				if (confirmed)
				{
					selectedEndpoint = targetEndpointSelector.SelectedEndpoint;
				}
				return confirmed;
			});
			if (accepted)
			{
				targetEndpoint = selectedEndpoint;
				return true;
			}
			return false;
		}

		#region deprecated IToolboxServer methods

		/// <summary>
		/// Deprecated members throw NotSupportedException, as this server does not implement them.
		/// </summary>
		public IDataPoint RequestCalculation(IChem chemical, IDesignation targetEndpoint, System.Threading.CancellationToken token)
		{
			throw new NotSupportedException();
		}

		public IEnumerable<IChem> GetStructuresWithErrorsByMetabolism(ICondition condition, IMetabolismToolboxObjectInfo simulator)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region IQsarRelated methods

		/// <summary>
		/// Keeps only QSARs whose rigid path is exactly the same as the given position. Any other
		/// match result from HardPathsMatch is excluded. The policy flag is forwarded to GetQsars.
		/// </summary>
		public IEnumerable<IQsarToolboxObjectInfo> GetQsarsAtPosition(IRigidPath position, bool applyDefaultPolicy)
		{
			return GetQsars(applyDefaultPolicy).Where(q => EndpointMatchHelper.HardPathsMatch(position, q.Position.RigidPath) == EndpointPathMatchResult.SamePath);
		}

		public IPredictionDataPoint PredictByQsar(Guid qsarGuid, IChem chemical, System.Threading.CancellationToken token, IToolboxUser user)
		{
			PredictByQsarApiParameters apiParams = new PredictByQsarApiParameters(new TaskChem(chemical), qsarGuid);

			var predictionResult = CallSessionApi<PredictByQsarApiParameters, PredictByQsarApiResult>(apiParams);
			return predictionResult.PredictionDataPoint;
		}
		#endregion


		public IEnumerable<IDomainToolboxObjectInfo> GetDomains(bool applyDefaultPolicy)
		{
			if (applyDefaultPolicy)
			{
				return Policies.ApplyObjectScopePolicies(TbClient.Domains, ToolboxObjectScope.Domain);
			}
			else
			{
				return this.TbClient.Domains;
			}
		}

		public TbDomainStatus CheckQsarDomain(Guid qsarGuid, IChem chemical, System.Threading.CancellationToken token, IToolboxUser user)
		{
			var chem = new TaskChem(chemical);
			var apiParams = new CheckQsarDomainApiParameters(chem, qsarGuid);
			var checkResult = CallSessionApi<CheckQsarDomainApiParameters, CheckQsarDomainApiResult>(apiParams);
			return checkResult.DomainStatus;
		}

		/// <summary>
		/// Updates the four cache flags and calls OptionsChanged only when at least one of them
		/// differs from the current options. Example: if only UseCalculatorCache changes from true
		/// to false, all four are rewritten and a single notification follows. If nothing differs,
		/// no notification is raised.
		/// </summary>
		public void SetCacheMode(CachingOptions options)
		{
			if (TbClient.ClientOptions.ProfilingOptions.UseProfilingCache != options.UseProfilingCache
				|| TbClient.ClientOptions.ProfilingOptions.UseMetabolismCache != options.UseMetabolismCache
				|| TbClient.ClientOptions.GeneralOptions.UseCalculatorCache != options.UseCalculatorCache
				|| TbClient.ClientOptions.GeneralOptions.UseExternalCalculatorCache != options.UseExternalCalculatorCache)
			{
				TbClient.ClientOptions.ProfilingOptions.UseProfilingCache = options.UseProfilingCache;
				TbClient.ClientOptions.ProfilingOptions.UseMetabolismCache = options.UseMetabolismCache;
				TbClient.ClientOptions.GeneralOptions.UseCalculatorCache = options.UseCalculatorCache;
				TbClient.ClientOptions.GeneralOptions.UseExternalCalculatorCache = options.UseExternalCalculatorCache;

				TbClient.OptionsChanged();
			}
		}

		/// <summary>
		/// Each chemical is wrapped as TaskChem. The number of restricted chemicals reported by the
		/// session comes back through the out parameter, next to the exported bytes.
		/// </summary>
		public byte[] ExportSmi(IEnumerable<IChem> chemicals, System.Threading.CancellationToken token, IToolboxUser user, out int restricted)
		{
			ExportSmiApiParameters apiParams = new ExportSmiApiParameters(chemicals.Select(c => new TaskChem(c)));
			var result = CallSessionApi<ExportSmiApiParameters, ExportSmiApiResult>(apiParams);
			restricted = result.RestrictedChemicals;
			return result.Bytes;
		}

		public IReadOnlyDictionary<Guid, DesignationRelevancy> GetRelevancies(IDesignation designation, IEnumerable<Guid> objectGuids)
		{
			return TbClient.Relevancies.GetRelevancies(designation, objectGuids);
		}

		/// <summary>
		/// Shares the report request type with ReportWorkflowPrediction. The QSAR path passes a
		/// fixed -1 and true, while the workflow path passes the caller's bootstrapper id and
		/// false.
		/// </summary>
		public ReportResult ReportQsarPrediction(IChem chemical, Guid qsarId, string comment, System.Threading.CancellationToken token,
            IToolboxUser user, ClientSource clientSource)
		{
			var apiParams = new CreatePredictionAndReportAPIParameters(new TaskChem(chemical), -1, qsarId, true, comment, clientSource);
            var reportResult = CallSessionApi<CreatePredictionAndReportAPIParameters, CreatePredictionAndReportAPIResult>(apiParams);
			return reportResult.ReportResult;
		}


		public ReportResult ReportWorkflowPrediction(IChem chemical, int bootstrapperId, Guid workflowId, string comment, System.Threading.CancellationToken token,
            IToolboxUser user, ClientSource clientSource)
		{
			var apiParams = new CreatePredictionAndReportAPIParameters(new TaskChem(chemical), bootstrapperId, workflowId, false, comment, clientSource);
			var reportResult = CallSessionApi<CreatePredictionAndReportAPIParameters, CreatePredictionAndReportAPIResult>(apiParams);

			return reportResult.ReportResult;
		}

		/// <summary>
		/// Makes two session calls in order. The first fetches the default QMRF layout and data for
		/// the QSAR. Both are then fed unchanged into the report creation call, so the second call
		/// depends on the first succeeding.
		/// </summary>
		public QmrfReportResult ReportQmrf(Guid qsarId, System.Threading.CancellationToken token, IToolboxUser user)
		{
			GetDefaultQmrfReportLayoutAPIParameters apiLayoutParams = new GetDefaultQmrfReportLayoutAPIParameters(qsarId);
			GetDefaultQmrfReportLayoutAPIResult apiLayoutResult =
				CallSessionApi<GetDefaultQmrfReportLayoutAPIParameters, GetDefaultQmrfReportLayoutAPIResult>(apiLayoutParams);

			CreateQmrfReportAPIParameters apiParams = new CreateQmrfReportAPIParameters(-1, qsarId, apiLayoutResult.QmrfData, apiLayoutResult.ReportLayout);
			CreateQmrfReportAPIResult result = CallSessionApi<CreateQmrfReportAPIParameters, CreateQmrfReportAPIResult>(apiParams);

			return new QmrfReportResult(result.FullContent, result.Url, result.NoQmrfMsg);
		}

		/// <summary>
		/// The tree-node argument is null and the chemical identifier is built from the chemical's
		/// Id with two fixed -1 values. The chemical must not be null, since its Id is
		/// dereferenced.
		/// </summary>
		public ExtraActionResult ExecuteExtraAction(Guid objectGuid, int command, string payload, IChem chemical, ExtraActionInfo extraInfo,
            System.Threading.CancellationToken token, IToolboxUser user)
		{
			ExecuteExtraActionParameters apiParams = new ExecuteExtraActionParameters(null, //treenode id
				new ChemicalId(-1, -1, chemical.Id), extraInfo, command, payload);
			return CallSessionApi<ExecuteExtraActionParameters, ExecuteExtraActionResult>(apiParams).ExtraActionResult;
		}

		#endregion

	}
}
