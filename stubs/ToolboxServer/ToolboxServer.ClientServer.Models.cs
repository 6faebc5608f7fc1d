// Stands in for the Toolbox server: the session calls of the server API facade (ClientServer) that run the
// store's toolbox objects on a chemical: calculators, profilers, metabolism simulators, grouping, QSARs and their
// domains and relevancies, workflows, prediction and QMRF reports, extra actions. Each works from the chemical's structure
// (see Molecule); the fish QSAR is fitted on the store's own measured values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Calculators;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ExtraActions;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Metabolism;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Profiling;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Qsars;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Workflows;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Tools.IDNumbers;
using RENDALOR.UoM.Interfaces;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Helper;
using Toolbox.General.Metabolism;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;
using Toolbox.General.Relevancy;
using Toolbox.General.Reporting.Content;
using Toolbox.General.Substance.QA;
using Toolbox.Shared.Session.SessionAPIParameters.Domain;
using Toolbox.Shared.Session.SessionAPIParameters.Reporting;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        /// <summary>
        /// The store's profilers: their categories, and the categories of a structure from its functional groups.
        /// </summary>
        private static readonly Dictionary<string, (string[] All, Func<IReadOnlyList<string>, IReadOnlyList<string>> Of)> Profiles =
            new Dictionary<string, (string[], Func<IReadOnlyList<string>, IReadOnlyList<string>>)>
            {
                ["Organic functional groups"] = (new[] { "Carboxylic acid", "Aldehyde", "Ketone", "Alcohol", "Phenol", "Aryl", "No functional group" },
                    groups => groups.Count > 0 ? groups : new[] { "No functional group" }),
                ["Protein binding alerts"] = (new[] { "Schiff base formation", "No alert found" },
                    groups => new[] { groups.Contains("Aldehyde") ? "Schiff base formation" : "No alert found" }),
                ["Acute aquatic toxicity MOA"] = (new[] { "Narcosis", "Polar narcosis", "Reactive unspecified" },
                    groups => new[] { groups.Contains("Aldehyde") ? "Reactive unspecified" : groups.Contains("Phenol") ? "Polar narcosis" : "Narcosis" })
            };

        /// <summary>
        /// The store's metabolism simulators: the SMILES of the metabolites of a structure.
        /// </summary>
        private static readonly Dictionary<string, Func<Molecule, IEnumerable<string>>> Simulators = new Dictionary<string, Func<Molecule, IEnumerable<string>>>
        {
            ["Rat liver S9 metabolism simulator"] = m => m.AlcoholOxidations().Concat(m.AldehydeOxidations()),
            ["Autoxidation simulator"] = m => m.AldehydeOxidations()
        };

        private readonly Dictionary<(string calculator, Guid chemical), double> _calculated = new Dictionary<(string, Guid), double>();
        private int _nextPredictionId = 1;

        #region Toolbox Object Methods

        /// <summary>
        /// A profiler of the store; one that categorises by the rules on functional groups has a knowledge base and a list
        /// of categories.
        /// </summary>
        private ProfilerToolboxObjectInfo Profiler(string caption)
        {
            var profiler = ObjectInfo<ProfilerToolboxObjectInfo>(caption);
            profiler.AllCategories = Profiles.TryGetValue(caption, out var profile) ? profile.All : null;
            profiler.HasModelList = profiler.HasKnowledgeBase = profiler.AllCategories != null;
            return profiler;
        }

        /// <summary>
        /// A source of chemicals; a database read from an IUCLID server names it in its about text.
        /// </summary>
        private DatabaseToolboxObjectInfo Source(string caption, SubstanceSourceType type, string iuclidServer = null)
        {
            var source = ObjectInfo<DatabaseToolboxObjectInfo>(caption);
            source.SourceType = type;
            source.ObjectAbout = new ToolboxObjectAbout(caption, "", "", "", "", caption, "", iuclidServer == null ? null : new[] { new AboutTextPair("Source IUCLID Server", iuclidServer) });
            return source;
        }

        private CalculatorToolboxObjectInfo Calculator(string caption)
        {
            var calculator = ObjectInfo<CalculatorToolboxObjectInfo>(caption);
            calculator.Unit = CalculatorUnit(caption);
            return calculator;
        }

        private QsarToolboxObjectInfo Qsar(string caption)
        {
            var qsar = ObjectInfo<QsarToolboxObjectInfo>(caption);
            qsar.Version = new Version(1, 0);
            var endpoint = QsarEndpoint(caption);
            qsar.Position = endpoint == null ? new Designation() : new Designation(endpoint.Path, new Description());
            qsar.HasDomain = true;
            if (endpoint != null && UnitOperations.FamilyGroup.FamilyByName(endpoint.Unit) is IQualitativeFamily scale)
            {
                qsar.Scale = scale;
            }
            else if (endpoint != null)
            {
                qsar.Unit = UnitOperations.FamilyGroup.Unit(endpoint.Unit);
            }

            return qsar;
        }

        private StoreEndpoint QsarEndpoint(string qsar) =>
            Store.QsarEndpoints.TryGetValue(qsar, out var key) ? Store.Endpoints.FirstOrDefault(e => e.Key == key) : null;

        /// <summary>
        /// Each QSAR of the store has its applicability domain, a toolbox object of its own.
        /// </summary>
        private static string DomainOf(string qsar) => $"{qsar} domain";

        private static string Find(IEnumerable<string> captions, Guid guid) => captions.FirstOrDefault(c => GuidOf(c) == guid);

        #endregion

        #region Calculator Methods

        private static IUnitInfo CalculatorUnit(string caption) => caption switch
        {
            "Molecular weight" => UnitOperations.FamilyGroup.Unit("g/mol"),
            "Water solubility" => UnitOperations.FamilyGroup.Unit("mg/L"),
            _ => NoUnit.UnknownDataType
        };

        /// <summary>
        /// The value of a calculator for a structure; water solubility from log Kow and molecular weight by the
        /// WSKOWWIN equation without melting point: log S (mol/L) = 0.796 - 0.854 log Kow - 0.00728 MW.
        /// </summary>
        private static double Calculate(string caption, Molecule molecule) => caption switch
        {
            "Molecular weight" => Math.Round(molecule.MolecularWeight, 2),
            "log Kow" => molecule.LogKow(),
            "Water solubility" => Significant(Math.Pow(10, 0.796 - 0.854 * molecule.LogKow() - 0.00728 * molecule.MolecularWeight) * molecule.MolecularWeight * 1000),
            _ => throw new NotSupportedException($"The Toolbox server has no method for {caption}.")
        };

        private static double Significant(double value) => value == 0 ? 0 : Math.Round(value, Math.Max(0, 2 - (int)Math.Floor(Math.Log10(Math.Abs(value)))));

        /// <summary>
        /// The calculator's value for the chemical, kept while the session's calculator cache is on.
        /// </summary>
        private double Calculated(string calculator, StoreChemical chemical)
        {
            if (_calculated.TryGetValue((calculator, chemical.Id), out var value))
            {
                return value;
            }

            value = Calculate(calculator, MoleculeOf(chemical));
            if (_options.GeneralOptions.UseCalculatorCache)
            {
                _calculated[(calculator, chemical.Id)] = value;
            }

            return value;
        }

        private static DataPoint CalculatedPoint(string calculator, double value, IUnitInfo unit) =>
            new DataPoint(new ToolboxData(value, DataQualifier.None, unit), DataType.Calculated, new Designation(new[] { "Parameters", calculator }, new Description()));

        private CalculateAPIResult Answer(CalculateAPIParameters parameters)
        {
            var calculator = Find(Store.Calculators, parameters.Calculator.Guid);
            var chemical = FindChemical(parameters.Chemical.Id);
            if (calculator == null || chemical == null)
            {
                return Failed(new CalculateAPIResult(), calculator == null ? $"There is no calculator {parameters.Calculator.Guid}." : NoChemical(parameters.Chemical.Id));
            }

            try
            {
                return new CalculateAPIResult { DataPoint = CalculatedPoint(calculator, Calculated(calculator, chemical), CalculatorUnit(calculator)) };
            }
            catch (NotSupportedException e)
            {
                return Failed(new CalculateAPIResult(), e.Message);
            }
        }

        private CalcInUnitAPIResult Answer(CalcInUnitAPIParameters parameters)
        {
            var calculated = Answer(new CalculateAPIParameters(parameters.Calculator, parameters.Chemical, null));
            if (!calculated.Success)
            {
                return Failed(new CalcInUnitAPIResult(), calculated.ErrorMessage);
            }

            var unit = parameters.Unit?.Unit;
            var calculator = Find(Store.Calculators, parameters.Calculator.Guid);
            var value = unit == null ? null : CalculatorUnit(calculator).ConvertTo(Calculated(calculator, FindChemical(parameters.Chemical.Id)), unit, null);
            if (value == null)
            {
                return Failed(new CalcInUnitAPIResult(), $"{calculator} cannot be given in {unit?.Unit ?? "no unit"}.");
            }

            return new CalcInUnitAPIResult { DataPoint = CalculatedPoint(calculator, value.Value, unit) };
        }

        #endregion

        #region Profiling Methods

        private IReadOnlyList<string> Categories(string profiler, StoreChemical chemical) => Profiles[profiler].Of(MoleculeOf(chemical).FunctionalGroups());

        /// <summary>
        /// The categories of the chemical and, when a simulator is given, of each of its metabolites.
        /// </summary>
        private GetCategoriesForASingleChemicalStatelessAPIResult Answer(GetCategoriesForASingleChemicalStatelessAPIParameters parameters)
        {
            var profiler = Find(Profiles.Keys.Intersect(Store.Profilers), parameters.Profiler.Guid);
            var chemical = FindChemical(parameters.Chemical.Id);
            if (profiler == null || chemical == null)
            {
                return Failed(new GetCategoriesForASingleChemicalStatelessAPIResult(), profiler == null ? $"There is no profiler {parameters.Profiler.Guid}." : NoChemical(parameters.Chemical.Id));
            }

            var profiled = new List<StoreChemical> { chemical };
            if (parameters.Metabolism != null)
            {
                var metabolites = Metabolites(parameters.Metabolism.Guid, chemical);
                if (metabolites == null)
                {
                    return Failed(new GetCategoriesForASingleChemicalStatelessAPIResult(), $"There is no metabolism simulator {parameters.Metabolism.Guid}.");
                }

                profiled.AddRange(metabolites);
            }

            var categories = profiled.Distinct().ToDictionary(c => c.Id, c => Categories(profiler, c).ToList());
            return new GetCategoriesForASingleChemicalStatelessAPIResult
            {
                Categories = categories,
                AllCategories = categories.Values.SelectMany(c => c).Distinct().ToList()
            };
        }

        /// <summary>
        /// The chemicals of the sources (all when none is named) that the profiler puts into the same categories as the target.
        /// </summary>
        private GroupApiResult Answer(GroupApiParameters parameters)
        {
            var profiler = Find(Profiles.Keys.Intersect(Store.Profilers), parameters.ProfilerGuid);
            var target = FindChemical(parameters.TargetId);
            var sources = SourcesChemicals(parameters.Sources, out string unknown);
            if (profiler == null || target == null || unknown != null)
            {
                return Failed(new GroupApiResult(), profiler == null ? $"There is no profiler {parameters.ProfilerGuid}."
                    : target == null ? NoChemical(parameters.TargetId) : $"There is no source {unknown}.");
            }

            var categories = Categories(profiler, target);
            var members = sources.Where(c => Categories(profiler, c).OrderBy(x => x).SequenceEqual(categories.OrderBy(x => x)));
            return new GroupApiResult { Chemicals = Chems(members) };
        }

        /// <summary>
        /// The metabolites the simulator makes of the chemical (those not in the store are made chemicals of the session);
        /// null for an unknown simulator.
        /// </summary>
        private List<StoreChemical> Metabolites(Guid simulatorGuid, StoreChemical chemical)
        {
            var simulator = Find(Simulators.Keys.Intersect(Store.Metabolisms), simulatorGuid);
            return simulator == null ? null : Simulators[simulator](MoleculeOf(chemical)).Distinct().Select(s => ChemicalOf(Molecule.Parse(s))).Distinct().ToList();
        }

        private GetMetabolitesOfAPIResult Answer(GetMetabolitesOfAPIParameters parameters)
        {
            var chemical = FindChemical(parameters.Chemical.Id);
            var metabolites = chemical == null ? null : Metabolites(parameters.Simulator.Guid, chemical);
            if (metabolites == null)
            {
                return Failed(new GetMetabolitesOfAPIResult(), chemical == null ? NoChemical(parameters.Chemical.Id) : $"There is no metabolism simulator {parameters.Simulator.Guid}.");
            }

            var products = metabolites.ToDictionary(m => m.Id, m => m.Smiles);
            var remark = products.Count == 0 ? "No metabolite." : $"{products.Count} metabolite(s).";
            return new GetMetabolitesOfAPIResult { MetabolismResult = new TbMetabolismResult(null, products, products.Select(p => (float?)null), remark) };
        }

        #endregion

        #region QSAR Methods

        /// <summary>
        /// The QSAR's prediction for the chemical and the chemical's status in the QSAR's domain; a structure the QSAR
        /// cannot handle gives a <see cref="NotSupportedException"/>.
        /// </summary>
        private (IData data, TbDomainStatus status) Predict(string qsar, StoreChemical chemical)
        {
            var molecule = MoleculeOf(chemical);
            var endpoint = QsarEndpoint(qsar) ?? throw new NotSupportedException($"{qsar} predicts no endpoint of the store.");
            var groups = molecule.FunctionalGroups();
            switch (qsar)
            {
                case "Fish LC50 from log Kow":
                    return FishLC50(endpoint, molecule);
                case "Ames mutagenicity":
                    var status = molecule.Elements.All(e => e == "C" || e == "O") ? TbDomainStatus.InDomain : TbDomainStatus.OutOfDomain;
                    return (Data(endpoint.Unit, new JValue(groups.Contains("Aldehyde") ? "Positive" : "Negative")), status);
                default:
                    throw new NotSupportedException($"The Toolbox server has no model for {qsar}.");
            }
        }

        /// <summary>
        /// log LC50 (mmol/L) = a + b log Kow, fitted on the store's narcotic chemicals with measured values;
        /// in the domain: a narcotic chemical whose log Kow is within those of the fit.
        /// </summary>
        private (IData data, TbDomainStatus status) FishLC50(StoreEndpoint endpoint, Molecule molecule)
        {
            bool Narcotic(Molecule m) => Profiles["Acute aquatic toxicity MOA"].Of(m.FunctionalGroups())[0] == "Narcosis";
            var fit = Store.Chemicals.Where(c => c.Data.ContainsKey(endpoint.Key) && Narcotic(MoleculeOf(c)))
                .Select(c => (x: MoleculeOf(c).LogKow(), y: Math.Log10(c.Data[endpoint.Key].Average(v => (double)v) / MoleculeOf(c).MolecularWeight)))
                .ToList();
            double meanX = fit.Average(p => p.x), meanY = fit.Average(p => p.y);
            double b = fit.Sum(p => (p.x - meanX) * (p.y - meanY)) / fit.Sum(p => (p.x - meanX) * (p.x - meanX));
            double a = meanY - b * meanX;

            double logKow = molecule.LogKow();
            double value = Significant(Math.Pow(10, a + b * logKow) * molecule.MolecularWeight);
            bool inDomain = Narcotic(molecule) && logKow >= fit.Min(p => p.x) && logKow <= fit.Max(p => p.x);
            return (Data(endpoint.Unit, new JValue(value)), inDomain ? TbDomainStatus.InDomain : TbDomainStatus.OutOfDomain);
        }

        private PredictByQsarApiResult Answer(PredictByQsarApiParameters parameters)
        {
            var qsar = Find(Store.Qsars, parameters.QsarGuid);
            var chemical = FindChemical(parameters.Chemical.Id);
            if (qsar == null || chemical == null)
            {
                return Failed(new PredictByQsarApiResult(), qsar == null ? $"There is no QSAR {parameters.QsarGuid}." : NoChemical(parameters.Chemical.Id));
            }

            try
            {
                var (data, status) = Predict(qsar, chemical);
                return new PredictByQsarApiResult
                {
                    PredictionDataPoint = new PredictionDataPoint(_nextPredictionId++, data, DataType.PredictionQsar, Qsar(qsar).Position, status, new TbObjectId(GuidOf(DomainOf(qsar))))
                };
            }
            catch (NotSupportedException e)
            {
                return Failed(new PredictByQsarApiResult(), e.Message);
            }
        }

        private CheckQsarDomainApiResult Answer(CheckQsarDomainApiParameters parameters)
        {
            var qsar = Find(Store.Qsars, parameters.QsarGuid);
            if (qsar == null)
            {
                return Failed(new CheckQsarDomainApiResult(), $"There is no QSAR {parameters.QsarGuid}.");
            }

            return DomainStatus(qsar, parameters.Chemical.Id, new CheckQsarDomainApiResult(), (r, s) => r.DomainStatus = s);
        }

        private CheckDomainApiResult Answer(CheckDomainApiParameters parameters)
        {
            var qsar = Store.Qsars.FirstOrDefault(q => GuidOf(DomainOf(q)) == parameters.DomainGuid);
            if (qsar == null)
            {
                return Failed(new CheckDomainApiResult(), $"There is no domain {parameters.DomainGuid}.");
            }

            return DomainStatus(qsar, parameters.Chemical.Id, new CheckDomainApiResult(), (r, s) => r.DomainStatus = s);
        }

        /// <summary>
        /// The chemical's status in the QSAR's domain: not applicable when the QSAR cannot handle its structure.
        /// </summary>
        private TResult DomainStatus<TResult>(string qsar, Guid chemicalId, TResult result, Action<TResult, TbDomainStatus> setStatus)
            where TResult : RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.SessionBasicResult
        {
            var chemical = FindChemical(chemicalId);
            if (chemical == null)
            {
                return Failed(result, NoChemical(chemicalId));
            }

            try
            {
                setStatus(result, Predict(qsar, chemical).status);
            }
            catch (NotSupportedException)
            {
                setStatus(result, TbDomainStatus.NotApplicable);
            }
            return result;
        }

        /// <summary>
        /// The relevancy of each object asked for the designation: a QSAR of the store is suitable when the designation's
        /// path holds the endpoint it predicts; the other objects of the store have no relevancy.
        /// </summary>
        private SessionGetRelevanciesResult Answer(SessionGetRelevanciesParameters parameters)
        {
            var path = parameters.Designation.RigidPath.Where(n => !string.IsNullOrEmpty(n)).ToList();
            var relevancies = new Dictionary<Guid, DesignationRelevancy>();
            foreach (var guid in parameters.ObjectGuids)
            {
                var caption = Find(ObjectCaptions(), guid);
                if (caption == null)
                {
                    return Failed(new SessionGetRelevanciesResult(), $"There is no toolbox object {guid}.");
                }

                var endpoint = Store.Qsars.Contains(caption) ? QsarEndpoint(caption) : null;
                relevancies[guid] = new DesignationRelevancy
                {
                    Designation = new Designation(path, new Description()),
                    ItemGuid = guid,
                    Relevancy = endpoint != null && endpoint.Path.Take(path.Count).SequenceEqual(path) ? RelevancyType.Suitable : RelevancyType.None
                };
            }
            return new SessionGetRelevanciesResult { Relevancies = relevancies };
        }

        /// <summary>
        /// The store holds no workflow.
        /// </summary>
        private ExecuteWorkflowForOneChemApiResult Answer(ExecuteWorkflowForOneChemApiParameters parameters)
        {
            // This stub fails for every workflow id, whereas the Toolbox server runs the named
            // workflow on the chemical.
            return Failed(new ExecuteWorkflowForOneChemApiResult(), $"There is no workflow {parameters.WorkflowGuid}.");
        }

        #endregion

        #region Report Methods

        /// <summary>
        /// The report of a QSAR's prediction: a text with the chemical, the prediction, the domain and the user's comment.
        /// </summary>
        private CreatePredictionAndReportAPIResult Answer(CreatePredictionAndReportAPIParameters parameters)
        {
            if (!parameters.IsQsar)
            {
                // Workflow reports always fail in this stub, while the Toolbox server builds the
                // report of a workflow prediction as well as of a QSAR prediction.
                return Failed(new CreatePredictionAndReportAPIResult(), $"There is no workflow {parameters.ObjectGuid}.");
            }

            var prediction = Answer(new PredictByQsarApiParameters(parameters.Chemical, parameters.ObjectGuid));
            if (!prediction.Success)
            {
                return Failed(new CreatePredictionAndReportAPIResult(), prediction.ErrorMessage);
            }

            var qsar = Find(Store.Qsars, parameters.ObjectGuid);
            var chemical = FindChemical(parameters.Chemical.Id);
            var point = prediction.PredictionDataPoint;
            var text = new StringBuilder()
                .AppendLine($"Prediction report ({parameters.ClientSource})")
                .AppendLine($"QSAR: {qsar}")
                .AppendLine($"Endpoint: {string.Join(" / ", point.MetaData.RigidPath)}")
                .AppendLine($"Chemical: {(CasNumber)chemical.Cas} {chemical.Names.FirstOrDefault()} {chemical.Smiles}")
                .AppendLine($"Prediction: {point.Data}")
                .AppendLine($"Domain: {point.DomainStatus}")
                .AppendLine($"Comment: {parameters.Comment}");

            var report = new ReportResult();
            var content = report.Content.Default();
            content.Caption = $"{qsar}: {chemical.Names.FirstOrDefault() ?? chemical.Smiles}";
            content.MainContent = new StreamContent(new MemoryStream(Encoding.UTF8.GetBytes(text.ToString())), content.Caption, "Prediction report", ReportSuppFileType.Unknown, "txt");
            return new CreatePredictionAndReportAPIResult { ReportResult = report };
        }

        private GetDefaultQmrfReportLayoutAPIResult Answer(GetDefaultQmrfReportLayoutAPIParameters parameters)
        {
            var qsar = Find(Store.Qsars, parameters.QsarGuid);
            if (qsar == null)
            {
                return Failed(new GetDefaultQmrfReportLayoutAPIResult(), $"There is no QSAR {parameters.QsarGuid}.");
            }

            return new GetDefaultQmrfReportLayoutAPIResult { ReportLayout = QmrfLayout(Qsar(qsar), QmrfData(Qsar(qsar))), QmrfData = QmrfData(Qsar(qsar)) };
        }

        /// <summary>
        /// The store's toolbox objects have no extra actions.
        /// </summary>
        private ExecuteExtraActionResult Answer(ExecuteExtraActionParameters parameters)
        {
            var target = Find(ObjectCaptions(), parameters.ExtraInfo.TargetObject);
            return Failed(new ExecuteExtraActionResult(), target == null
                ? $"There is no toolbox object {parameters.ExtraInfo.TargetObject}."
                : $"{target} has no extra action {parameters.ExtraInfo.Caption}.");
        }

        #endregion
    }
}
