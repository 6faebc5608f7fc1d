// Stands in for the Toolbox server: the session calls of the server API facade (ClientServer) about the
// endpoint tree and the store's data: endpoints, metadata labels and values, units, data of a chemical, databases
// relevant to an endpoint; and the export of chemicals to a SMILES file, toolbox object hashes, the session options.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Export;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Tools.IDNumbers;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using Toolbox.General.Server;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private ClientOptions _options = new ClientOptions();

        #region Endpoint Tree Methods

        /// <summary>
        /// The store's endpoints at the position and below it; those of the endpoint's name (its last node or key) when one is given.
        /// </summary>
        private List<StoreEndpoint> EndpointsAt(IEnumerable<string> position, string endpoint)
        {
            var nodes = position?.Where(n => !string.IsNullOrEmpty(n)).ToList() ?? new List<string>();
            return Store.Endpoints.Where(e => e.Path.Take(nodes.Count).SequenceEqual(nodes)
                && (string.IsNullOrEmpty(endpoint) || e.Path.Last() == endpoint || e.Key == endpoint)).ToList();
        }

        private static string NoEndpoint(IEnumerable<string> position, string endpoint) =>
            $"The endpoint tree has no endpoint {endpoint} at {string.Join("#", position ?? Enumerable.Empty<string>())}.";

        private GetEndpointsAtPositionResult Answer(GetEndpointsAtPositionParameters parameters)
        {
            var endpoints = EndpointsAt(parameters.Position, null);
            if (endpoints.Count == 0)
            {
                return Failed(new GetEndpointsAtPositionResult(), NoEndpoint(parameters.Position, null));
            }

            return new GetEndpointsAtPositionResult { Endpoints = endpoints.Select(e => e.Path.Last()).Distinct().ToList() };
        }

        private GetMetaDataLabelsApiResult Answer(GetMetaDataLabelsApiParameters parameters)
        {
            var endpoints = EndpointsAt(parameters.RigidPath, parameters.Endpoint);
            if (endpoints.Count == 0)
            {
                return Failed(new GetMetaDataLabelsApiResult(), NoEndpoint(parameters.RigidPath, parameters.Endpoint));
            }

            return new GetMetaDataLabelsApiResult { MetaDataLabels = endpoints.SelectMany(e => e.Metadata.Keys).Distinct().OrderBy(l => l).ToList() };
        }

        private GetMetaDataValuesApiResult Answer(GetMetaDataValuesApiParameters parameters)
        {
            var endpoints = EndpointsAt(parameters.RigidPath, parameters.Endpoint);
            if (endpoints.Count == 0)
            {
                return Failed(new GetMetaDataValuesApiResult(), NoEndpoint(parameters.RigidPath, parameters.Endpoint));
            }

            var values = endpoints.Where(e => e.Metadata.ContainsKey(parameters.MetadataLabel)).Select(e => e.Metadata[parameters.MetadataLabel]);
            return new GetMetaDataValuesApiResult { MetaDataValues = values.Distinct().OrderBy(v => v).ToList() };
        }

        /// <summary>
        /// The units of the store's values at the position.
        /// </summary>
        private GetDataUnitsForPathApiResult Answer(GetDataUnitsForPathApiParameters parameters)
        {
            var endpoints = EndpointsAt(parameters.Position, parameters.Endpoint);
            if (endpoints.Count == 0)
            {
                return Failed(new GetDataUnitsForPathApiResult(), NoEndpoint(parameters.Position, parameters.Endpoint));
            }

            var units = endpoints.SelectMany(e => Store.Chemicals.Where(c => c.Data.ContainsKey(e.Key)).SelectMany(c => c.Data[e.Key].Select(v => Data(e.Unit, v).Unit)));
            return new GetDataUnitsForPathApiResult { Units = units.GroupBy(u => u.FullString).Select(g => g.First()).ToList() };
        }

        /// <summary>
        /// The databases with data at the position: the store's database when one of its chemicals has some.
        /// </summary>
        private GetRelevantDatabasesAPIResult Answer(GetRelevantDatabasesAPIParameters parameters)
        {
            var endpoints = EndpointsAt(parameters.RigidPath, parameters.Endpoint);
            if (endpoints.Count == 0)
            {
                return Failed(new GetRelevantDatabasesAPIResult(), NoEndpoint(parameters.RigidPath, parameters.Endpoint));
            }

            bool hasData = Store.Chemicals.Any(c => endpoints.Any(e => c.Data.ContainsKey(e.Key)));
            return new GetRelevantDatabasesAPIResult { Sources = hasData ? new List<string> { Store.Database } : new List<string>() };
        }

        #endregion

        #region Data Methods

        /// <summary>
        /// The measured values of the chemical at the position of the restrictions and below it, each with its endpoint
        /// and metadata; only those holding the restrictions' metadata.
        /// </summary>
        private GetDataApiResult Answer(GetDataApiParameters parameters)
        {
            var chemical = FindChemical(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetDataApiResult(), NoChemical(parameters.Chemical.Id));
            }

            var endpoints = EndpointsAt(parameters.Restrictions.RigidPath, null);
            if (endpoints.Count == 0)
            {
                return Failed(new GetDataApiResult(), NoEndpoint(parameters.Restrictions.RigidPath, null));
            }

            var points = new List<IDataPoint>();
            foreach (var endpoint in endpoints.Where(e => chemical.Data.ContainsKey(e.Key)))
            {
                var description = new Description();
                foreach (var metadata in endpoint.Metadata)
                {
                    description.AddStringMetaData(metadata.Key, metadata.Value);
                }

                if (!description.Contains(parameters.Restrictions.Description))
                {
                    continue;
                }

                points.AddRange(chemical.Data[endpoint.Key].Select(v => new DataPoint(Data(endpoint.Unit, v), DataType.Measured, new Designation(endpoint.Path, description))));
            }
            return new GetDataApiResult { DataPoints = points };
        }

        #endregion

        #region Export Methods

        /// <summary>
        /// A SMILES file: one line a chemical, its SMILES then its CAS number.
        /// </summary>
        private ExportSmiApiResult Answer(ExportSmiApiParameters parameters)
        {
            var text = new StringBuilder();
            foreach (var chem in parameters.Chemicals)
            {
                var chemical = FindChemical(chem.Id);
                if (chemical == null)
                {
                    return Failed(new ExportSmiApiResult(), NoChemical(chem.Id));
                }

                text.Append(chemical.Smiles).Append('\t').Append((CasNumber)chemical.Cas).Append('\n');
            }
            return new ExportSmiApiResult { Bytes = Encoding.UTF8.GetBytes(text.ToString()) };
        }

        /// <summary>
        /// The hash of a toolbox object of the store, made from its caption (the store's objects do not change).
        /// </summary>
        private GetObjectHashResult Answer(GetObjectHashParameters parameters)
        {
            var caption = ObjectCaptions().FirstOrDefault(c => GuidOf(c) == parameters.ObjectGuid);
            if (caption == null)
            {
                return Failed(new GetObjectHashResult(), $"There is no toolbox object {parameters.ObjectGuid}.");
            }

            return new GetObjectHashResult { ObjectHash = BitConverter.ToInt32(SHA256.HashData(Encoding.UTF8.GetBytes(caption)), 0) };
        }

        private IEnumerable<string> ObjectCaptions() =>
            Store.Profilers.Concat(Store.Metabolisms).Concat(Store.Calculators).Concat(Store.Qsars).Concat(Store.Qsars.Select(DomainOf))
                .Append(Store.Database).Append(Store.Inventory);

        /// <summary>
        /// The session takes the client's options: the calculators keep their values while the calculator cache is on.
        /// </summary>
        private SessionSetOptionsResult Answer(SessionSetOptionsParameters parameters)
        {
            _options = parameters.Options;
            if (!_options.GeneralOptions.UseCalculatorCache)
            {
                _calculated.Clear();
            }

            return new SessionSetOptionsResult();
        }

        #endregion
    }
}
