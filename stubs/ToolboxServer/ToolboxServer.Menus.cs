// Stands in for the Toolbox server: the session calls of the context menus of the data matrix and the lists
// (identity of a chemical, sorting a list, removing the chemicals without data, comment rows, target endpoint,
// the values a row shows, simple read-across and its predictions).
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.SimpleReadAcross;
using Toolbox.Docking.Api.Objects;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Helper;
using Toolbox.General.Tools;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private readonly List<SessionPrediction> _predictions = new List<SessionPrediction>();
        private readonly Dictionary<string, ResultFilterType> _resultFilters = new Dictionary<string, ResultFilterType>();

        private GetChemicalIdentityAPIResult Answer(GetChemicalIdentityAPIParameters parameters)
        {
            var chemical = Store.Find(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetChemicalIdentityAPIResult(), $"There is no chemical {parameters.Chemical.Id}.");
            }

            return new GetChemicalIdentityAPIResult { Cas = chemical.Cas, Names = chemical.Names };
        }

        /// <summary>
        /// Without a sort type, the units of the row's values among the list's chemicals; with one, the list's chemicals
        /// ordered by their mean value (or first label) in the unit chosen, those without such a value last.
        /// </summary>
        private SortListResult Answer(SortListParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            var path = ProducerPath(parameters.ProducerId);
            if (list == null || path == null)
            {
                return Failed(new SortListResult(), $"There is no list {parameters.ListId} or row {parameters.ProducerId}.");
            }

            var values = list.Chemicals.Select(c => (Chemical: c, Values: StoreValues(c.Id, path))).ToList();
            if (parameters.SortType == null)
            {
                var units = values.SelectMany(c => c.Values.Select(v => (c.Chemical, v.Unit))).GroupBy(v => v.Unit)
                    .Select(g => SortCriteriaOf(g.Key, g.Select(v => v.Chemical).Distinct().Count(), g.Count())).ToList();
                return new SortListResult { Units = units };
            }

            var unit = parameters.UnitToSortAgainst?.Unit?.Unit ?? parameters.UnitToSortAgainst?.Family?.Name;
            var keyed = values.Select(c => (c.Chemical, Key: SortKey(c.Values.Where(v => v.Unit == unit || UnitOperations.FamilyGroup.Unit(v.Unit).Family?.Name == unit).ToList())))
                .ToList();
            var withValue = keyed.Where(c => c.Key != null);
            var ordered = parameters.SortType == SortType.Ascending ? withValue.OrderBy(c => c.Key, Comparer<IComparable>.Default) : withValue.OrderByDescending(c => c.Key, Comparer<IComparable>.Default);
            list.Chemicals = ordered.Concat(keyed.Where(c => c.Key == null)).Select(c => c.Chemical).ToList();
            return new SortListResult();
        }

        private DeleteChemWithoutDataResult Answer(DeleteChemWithoutDataParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            var path = ProducerPath(parameters.ProducerId);
            if (list == null || path == null)
            {
                return Failed(new DeleteChemWithoutDataResult(), $"There is no list {parameters.ListId} or row {parameters.ProducerId}.");
            }

            var kept = list.Chemicals.Where(c => StoreValues(c.Id, path).Any() || PredictionsAt(c.Id, path).Any()).ToList();
            var removed = list.Chemicals.Count - kept.Count;
            list.Chemicals = kept;
            return new DeleteChemWithoutDataResult { RemovedChemicals = removed };
        }

        /// <summary>
        /// Keeps the comment row with the list, under the row "Comment".
        /// </summary>
        private AddCommentRowResult Answer(AddCommentRowParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            var path = ProducerPath(parameters.ProducerId);
            if (list == null || path == null || path.Last() != "Comment")
            {
                return Failed(new AddCommentRowResult(), $"There is no list {parameters.ListId} or comment row {parameters.ProducerId}.");
            }

            if (string.IsNullOrWhiteSpace(parameters.RowName) || (list.CommentRows ?? new List<string>()).Contains(parameters.RowName))
            {
                return Failed(new AddCommentRowResult(), $"The list has a comment row \"{parameters.RowName}\" already, or the name is empty.");
            }

            list.CommentRows = (list.CommentRows ?? new List<string>()).Append(parameters.RowName).ToList();
            return new AddCommentRowResult();
        }

        private SessionSetTargetEndpointResult Answer(SessionSetTargetEndpointParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new SessionSetTargetEndpointResult(), $"There is no list {parameters.ListId}.");
            }

            if (parameters.Endpoint != null && !ProducerPaths().Any(p => p.SequenceEqual(parameters.Endpoint.TargetEndpoint.RigidPath)))
            {
                return Failed(new SessionSetTargetEndpointResult(), $"The endpoint tree has no row {string.Join("#", parameters.Endpoint.TargetEndpoint.RigidPath)}.");
            }

            list.TargetEndpoint = parameters.Endpoint;
            if (parameters.ApplyToChildren)
            {
                foreach (var child in _documents[parameters.DocumentId].Lists.Where(l => IsBelow(l, list.Id, parameters.DocumentId)))
                {
                    child.TargetEndpoint = parameters.Endpoint;
                }
            }
            return new SessionSetTargetEndpointResult();
        }

        private SessionFilterResultsResult Answer(SessionFilterResultsParameters parameters)
        {
            var path = ProducerPath(parameters.ProducerId);
            if (path == null)
            {
                return Failed(new SessionFilterResultsResult(), $"There is no row {parameters.ProducerId}.");
            }

            _resultFilters[string.Join("#", path)] = parameters.FilterType;
            return new SessionFilterResultsResult();
        }

        /// <summary>
        /// Predicts the value of the list's target chemical in the row: the values of the chemicals kept (the neighbours),
        /// only those of the data ids kept when the filter names them, aggregated as the read-across options say (by
        /// default their arithmetic mean, or their most frequent label).
        /// </summary>
        private MakeSimpleReadAcrossAPIResult Answer(MakeSimpleReadAcrossAPIParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            var path = ProducerPath(parameters.ProducerId);
            if (list == null || path == null)
            {
                return Failed(new MakeSimpleReadAcrossAPIResult(), $"There is no list {parameters.ListId} or row {parameters.ProducerId}.");
            }

            var target = list.TargetChemical == null ? null : Store.Find(list.TargetChemical.Id);
            if (target == null)
            {
                return Failed(new MakeSimpleReadAcrossAPIResult(), "The list has no target chemical.");
            }

            var kept = parameters.Options?.DataFilter?.RemainingChemicalIds;
            var neighbours = (kept != null && kept.Count > 0 ? kept : new[] { parameters.ChemicalId }).Where(id => id != target.Id).ToList();
            var endpoint = Store.Endpoints.FirstOrDefault(e => e.Path.Take(path.Count).SequenceEqual(path)
                                                               && neighbours.Any(n => Store.Find(n)?.Data.ContainsKey(e.Key) == true));
            if (endpoint == null)
            {
                return Failed(new MakeSimpleReadAcrossAPIResult(), "The chemicals chosen have no data in the row.");
            }

            var dataIds = parameters.Options?.DataFilter?.RemainingDataIds;
            var data = neighbours.Select(Store.Find).Where(c => c != null && c.Data.ContainsKey(endpoint.Key))
                .SelectMany(c => c.Data[endpoint.Key].Where((v, i) => dataIds == null || dataIds.Count == 0 || dataIds.Contains(DataId(c, i)))
                    .Select(v => Data(endpoint.Unit, v))).ToList();
            if (data.Count == 0)
            {
                return Failed(new MakeSimpleReadAcrossAPIResult(), "The data chosen are not in the row.");
            }

            var readAcross = parameters.Options?.PredictionOptions.approachOptions as GFReadAcrossOptions;
            var aggregation = readAcross?.AggregationType
                              ?? (ToolboxGeneralDataTools.IsContinuousData(data[0].Unit) ? DataAggregationType.ArithmeticMean : DataAggregationType.HighestMode);
            var predicted = new ToolboxData(ToolboxGeneralDataTools.AggregateData(data, aggregation, target.Smiles));

            var prediction = new SessionPrediction
            {
                Id = _nextPredictionId++,
                ChemicalId = target.Id,
                Endpoint = endpoint,
                Data = new PredictedData(predicted, _nextPredictionId - 1),
                Text = $"Simple read-across ({aggregation}) of {data.Count} value(s) of {neighbours.Count} chemical(s)"
            };
            _predictions.Add(prediction);
            return new MakeSimpleReadAcrossAPIResult { PredictionId = prediction.Id };
        }

        private GetPredictionsTextsAPIResult Answer(GetPredictionsTextsAPIParameters parameters)
        {
            var texts = parameters.PredictionIds.Select(id => _predictions.FirstOrDefault(p => p.Id == id)).ToList();
            if (texts.Any(p => p == null))
            {
                return Failed(new GetPredictionsTextsAPIResult(), "A prediction asked for does not exist.");
            }

            return new GetPredictionsTextsAPIResult { PredictionTexts = texts.Select(p => $"{p.Text}: {p.Data.DataPointText(new ToolboxFormatOptions(), Store.Find(p.ChemicalId)?.Smiles, out _)}").ToList() };
        }

        private DeletePredictionsAPIResult Answer(DeletePredictionsAPIParameters parameters)
        {
            var deleted = _predictions.Where(p => p.ChemicalId == parameters.ChemicalId && parameters.PredictionIds.Contains(p.Id)).ToList();
            _predictions.RemoveAll(deleted.Contains);
            return new DeletePredictionsAPIResult { DeletedPredictionIds = deleted.Select(p => p.Id).ToList() };
        }

        /// <summary>
        /// The predictions of the chemical at or below the path, as data matrix results.
        /// </summary>
        private IEnumerable<ToolboxResult> PredictionsAt(Guid chemicalId, IReadOnlyList<string> path)
        {
            return _predictions.Where(p => p.ChemicalId == chemicalId && p.Endpoint.Path.Take(path.Count).SequenceEqual(path))
                .Select(p => new ToolboxDataPointResult { Data = p.Data, DataId = p.Id, DataType = ((PredictedData)p.Data).DataType });
        }

        /// <summary>
        /// The results of a row as its filter asks: all of them, or for each unit their mean, lowest or highest value.
        /// </summary>
        private List<ToolboxResult> Filtered(IReadOnlyList<string> path, List<ToolboxResult> results)
        {
            if (!_resultFilters.TryGetValue(string.Join("#", path), out var filter) || filter == ResultFilterType.Off)
            {
                return results;
            }

            var aggregation = filter switch
            {
                ResultFilterType.Average => DataAggregationType.ArithmeticMean,
                ResultFilterType.Min => DataAggregationType.Minimal,
                _ => DataAggregationType.Maximal
            };
            var numbers = results.OfType<ToolboxDataPointResult>().Where(r => ToolboxGeneralDataTools.IsContinuousData(r.Data.Unit)).ToList();
            var filtered = numbers.GroupBy(r => r.Data.Unit.Unit)
                .Select(g => (ToolboxResult)new ToolboxDataPointResult { Data = new ToolboxData(ToolboxGeneralDataTools.AggregateData(g.Select(r => r.Data).ToList(), aggregation, null)) });
            return results.Except(numbers).Concat(filtered).ToList();
        }

        /// <summary>
        /// The store's values of the chemical at or below the path, with the unit (or scale) of each.
        /// </summary>
        private IReadOnlyList<(string Unit, Newtonsoft.Json.Linq.JToken Value)> StoreValues(Guid chemicalId, IReadOnlyList<string> path)
        {
            var chemical = Store.Find(chemicalId);
            if (chemical == null)
            {
                return Array.Empty<(string, Newtonsoft.Json.Linq.JToken)>();
            }

            return Store.Endpoints.Where(e => e.Path.Take(path.Count).SequenceEqual(path) && chemical.Data.ContainsKey(e.Key))
                .SelectMany(e => chemical.Data[e.Key].Select(v => (e.Unit, v))).ToList();
        }

        private static SortCriteria SortCriteriaOf(string unit, int chemicals, int values)
        {
            var unitInfo = UnitOperations.FamilyGroup.Unit(unit);
            return ToolboxGeneralDataTools.IsContinuousData(unitInfo)
                ? new SortCriteria(unitInfo, chemicals, values)
                : new SortCriteria(unitInfo.Family, chemicals, values);
        }

        /// <summary>
        /// The mean of the numbers, or the first label; null when there is no value.
        /// </summary>
        private static IComparable SortKey(IReadOnlyList<(string Unit, Newtonsoft.Json.Linq.JToken Value)> values)
        {
            if (values.Count == 0)
            {
                return null;
            }

            if (values[0].Value.Type == Newtonsoft.Json.Linq.JTokenType.String)
            {
                return (string)values[0].Value;
            }

            return values.Average(v => (double)v.Value);
        }

        /// <summary>
        /// True when <paramref name="list"/> stands below the list <paramref name="ancestorId"/> of the document.
        /// </summary>
        private bool IsBelow(SessionListInfo list, int ancestorId, int documentId)
        {
            for (var parent = list.ParentId; parent >= 0; parent = FindList(documentId, parent)?.ParentId ?? -1)
            {
                if (parent == ancestorId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The list (or document) of the session, or null.
        /// </summary>
        private SessionListInfo FindList(int documentId, int listId)
        {
            if (!_documents.TryGetValue(documentId, out var document))
            {
                return null;
            }

            return listId < 0 || listId == document.Root.Id ? document.Root : document.Lists.FirstOrDefault(l => l.Id == listId);
        }

        /// <summary>
        /// The rows of the endpoint tree that the stand-in sends, in the order in which the client numbers them (from 1):
        /// every path of the store's endpoints and each path above them, in the order they first come.
        /// </summary>
        private IReadOnlyList<IReadOnlyList<string>> ProducerPaths()
        {
            var paths = new List<IReadOnlyList<string>>();
            foreach (var endpoint in Store.Endpoints)
            {
                for (var length = 1; length <= endpoint.Path.Count; length++)
                {
                    var prefix = endpoint.Path.Take(length).ToList();
                    if (!paths.Any(p => p.SequenceEqual(prefix)))
                    {
                        paths.Add(prefix);
                    }
                }
            }
            return paths;
        }

        private IReadOnlyList<string> ProducerPath(int producerId)
        {
            var paths = ProducerPaths();
            return producerId >= 1 && producerId <= paths.Count ? paths[producerId - 1] : null;
        }

        /// <summary>
        /// A prediction made in the session for a chemical at an endpoint.
        /// </summary>
        private class SessionPrediction
        {
            public int Id { get; set; }

            public Guid ChemicalId { get; set; }

            public StoreEndpoint Endpoint { get; set; }

            public IData Data { get; set; }

            public string Text { get; set; }
        }

        /// <summary>
        /// The value of a prediction: a simple read-across, or of the approach of an accepted gap filling.
        /// </summary>
        private class PredictedData : ToolboxPredictionData, IDefinedDataType
        {
            public PredictedData(IData data, int id, DataType dataType = DataType.PredictionSimpleReadAcross)
                : base(data, id, null, default(TbDomainStatus), false, default(TestMaterialEquality))
            {
                DataType = dataType;
            }

            public DataType DataType { get; }
        }
    }
}
