// Stands in for the Toolbox server: the identity and data of the store's chemicals, the endpoint tree and the toolbox objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Helper;
using Toolbox.General.Substance.QA;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private GetSmilesAPIResult Answer(GetSmilesAPIParameters parameters)
        {
            var chemical = FindChemical(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetSmilesAPIResult(), $"There is no chemical {parameters.Chemical.Id}.");
            }

            return new GetSmilesAPIResult { Smiles = chemical.Smiles };
        }

        private SessionGetEndpointTreeResult Answer(SessionGetEndpointTreeParameters parameters)
        {
            return new SessionGetEndpointTreeResult { Paths = Store.Endpoints.Select(e => e.Path).ToList() };
        }

        /// <summary>
        /// The chemical's values of each endpoint at or below the path, each by its own id, aggregated or not (the row's
        /// filter gives their mean, lowest or highest value).
        /// </summary>
        private SessionGetChemicalDataResult Answer(SessionGetChemicalDataParameters parameters)
        {
            var chemical = Store.Find(parameters.ChemicalId);
            if (chemical == null)
            {
                return Failed(new SessionGetChemicalDataResult(), $"There is no chemical {parameters.ChemicalId}.");
            }

            var results = new List<ToolboxResult>();
            foreach (var endpoint in Store.Endpoints.Where(e => e.Path.Take(parameters.Path.Count).SequenceEqual(parameters.Path)))
            {
                if (!chemical.Data.TryGetValue(endpoint.Key, out var values))
                {
                    continue;
                }

                var data = values.Select(v => Data(endpoint.Unit, v)).ToList();
                results.AddRange(data.Select((d, i) => new ToolboxDataPointResult { Data = d, DataId = DataId(chemical, i), DataType = DataType.Measured }));
            }
            results.AddRange(PredictionsAt(chemical.Id, parameters.Path));
            return new SessionGetChemicalDataResult { Results = Filtered(parameters.Path, results) };
        }

        private SessionGetToolboxObjectsResult Answer(SessionGetToolboxObjectsParameters parameters)
        {
            return new SessionGetToolboxObjectsResult
            {
                Profilers = Store.Profilers.Select(Profiler).ToList(),
                Metabolisms = Store.Metabolisms.Select(ObjectInfo<MetabolismToolboxObjectInfo>).ToList(),
                Databases = new[] { Source(Store.Database, SubstanceSourceType.Database, Store.IuclidServer) },
                Inventories = new[] { Source(Store.Inventory, SubstanceSourceType.Inventory) },
                MetaboliteDatabases = new[] { Source(Store.MetaboliteDatabase, SubstanceSourceType.MetaboliteDatabase) },
                AdditionalIds = Store.Identifiers.Keys.ToList(),
                Calculators = Store.Calculators.Select(Calculator).ToList(),
                Qsars = Store.Qsars.Select(Qsar).ToList(),
                Domains = Store.Qsars.Select(q => ObjectInfo<global::Toolbox.Shared.ToolboxObjectsMetadata.DomainToolboxObjectInfo>(DomainOf(q))).ToList(),
                Workflows = new List<WorkflowToolboxObjectInfo>()
            };
        }

        /// <summary>
        /// A value of the store: a number in the endpoint's unit, or a label of its qualitative family.
        /// </summary>
        private static IData Data(string unit, Newtonsoft.Json.Linq.JToken value)
        {
            var families = UnitOperations.FamilyGroup;
            return value.Type == Newtonsoft.Json.Linq.JTokenType.String
                ? new ToolboxData(null, DataQualifier.None, families.Unit(unit, (string)value))
                : new ToolboxData((double)value, DataQualifier.None, families.Unit(unit));
        }

        /// <summary>
        /// The description of a toolbox object of the store, its guid made from its name.
        /// </summary>
        private T ObjectInfo<T>(string caption) where T : ToolboxObjectInfo, new()
        {
            return Described(new T { Guid = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(caption))), Caption = caption });
        }
    }
}
