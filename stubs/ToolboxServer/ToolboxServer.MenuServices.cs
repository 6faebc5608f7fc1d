// Stands in for the Toolbox server: the session calls of the shell's services behind the context menus (the explanation of
// a cell's data or of a profiling category, the adverse outcome pathways of an endpoint, the options of toolbox objects)
// and the descriptions of the toolbox objects (about, options), from the store's "about", "options" and "aops" sections.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.AOP;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Explain;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ToolboxObjects;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private readonly Dictionary<Guid, Dictionary<string, string>> _objectOptions = new Dictionary<Guid, Dictionary<string, string>>();

        /// <summary>
        /// Explains a profiling category of a structure by the categories the store's profiler gives it; else the chemical's
        /// data in the row: each measured value with its source, each prediction with how it was made.
        /// </summary>
        private ExplainResultAPIResult Answer(ExplainResultAPIParameters parameters)
        {
            var profiler = parameters.ObjectGuid == null ? null : Find(Profiles.Keys.Intersect(Store.Profilers), parameters.ObjectGuid.Value);
            if (profiler != null && !string.IsNullOrEmpty(parameters.Smiles))
            {
                return ProfilingExplanation(profiler, parameters.Smiles);
            }

            var chemical = parameters.ChemicalId == null ? null : Store.Find(parameters.ChemicalId.Value);
            if (chemical == null || parameters.Path == null)
            {
                return Failed(new ExplainResultAPIResult(), $"The Toolbox server has no explanation of \"{parameters.Caption}\" ({parameters.ExplainerId}) outside a chemical's data.");
            }

            var path = parameters.Path;
            var measured = Store.Endpoints.Where(e => e.Path.Take(path.Count).SequenceEqual(path) && chemical.Data.ContainsKey(e.Key))
                .SelectMany(e => chemical.Data[e.Key].Select(v => $"{string.Join(" / ", e.Path)}: {v} {e.Unit}, measured, from {Store.Database}"));
            var predicted = _predictions.Where(p => p.ChemicalId == chemical.Id && p.Endpoint.Path.Take(path.Count).SequenceEqual(path))
                .Select(p => $"{string.Join(" / ", p.Endpoint.Path)}: {p.Text}");
            var lines = measured.Concat(predicted).ToList();
            if (lines.Count == 0)
            {
                return Failed(new ExplainResultAPIResult(), $"{chemical.Names[0]} has no data in the row {string.Join(" / ", path)}.");
            }

            lines.Insert(0, $"{chemical.Names[0]} (CAS {chemical.Cas}, {chemical.Smiles})");
            return new ExplainResultAPIResult { Explanation = lines };
        }

        /// <summary>
        /// The categories the profiler gives the structure, one a line after the structure.
        /// </summary>
        private static ExplainResultAPIResult ProfilingExplanation(string profiler, string smiles)
        {
            try
            {
                var categories = Profiles[profiler].Of(Molecule.Parse(smiles).FunctionalGroups());
                return new ExplainResultAPIResult { Explanation = categories.Prepend($"{profiler} puts {smiles} in:").ToList() };
            }
            catch (FormatException e)
            {
                return Failed(new ExplainResultAPIResult(), e.Message);
            }
        }

        /// <summary>
        /// The pathways of the store that lead to an endpoint at or below the row.
        /// </summary>
        private GetEndpointAOPsAPIResult Answer(GetEndpointAOPsAPIParameters parameters)
        {
            var aops = (Store.Source["aops"] ?? new JArray())
                .Where(a => Store.Endpoints.Any(e => e.Key == (string)a["endpoint"] && e.Path.Take(parameters.Path.Count).SequenceEqual(parameters.Path)))
                .Select(a => new AOPInfo { Name = (string)a["name"], Url = (string)a["url"] })
                .ToList();
            return new GetEndpointAOPsAPIResult { AOPs = aops };
        }

        private GetToolboxObjectOptionsAPIResult Answer(GetToolboxObjectOptionsAPIParameters parameters)
        {
            var options = ObjectOptions(parameters.ObjectGuid);
            if (options == null)
            {
                return Failed(new GetToolboxObjectOptionsAPIResult(), $"The toolbox object {parameters.ObjectGuid} has no options.");
            }

            return new GetToolboxObjectOptionsAPIResult { Options = new Dictionary<string, string>(options) };
        }

        /// <summary>
        /// Keeps the values for the rest of the session; an option the object does not have is refused.
        /// </summary>
        private SetToolboxObjectOptionsAPIResult Answer(SetToolboxObjectOptionsAPIParameters parameters)
        {
            var options = ObjectOptions(parameters.ObjectGuid);
            if (options == null)
            {
                return Failed(new SetToolboxObjectOptionsAPIResult(), $"The toolbox object {parameters.ObjectGuid} has no options.");
            }

            var unknown = parameters.Options.Keys.FirstOrDefault(name => !options.ContainsKey(name));
            if (unknown != null)
            {
                return Failed(new SetToolboxObjectOptionsAPIResult(), $"The toolbox object has no option \"{unknown}\".");
            }

            foreach (var option in parameters.Options)
            {
                options[option.Key] = option.Value;
            }

            return new SetToolboxObjectOptionsAPIResult();
        }

        /// <summary>
        /// The session's options of the object (at first the store's), or null when it has none.
        /// </summary>
        private Dictionary<string, string> ObjectOptions(Guid objectGuid)
        {
            if (_objectOptions.TryGetValue(objectGuid, out var options))
            {
                return options;
            }

            var stored = ((JObject)Store.Source["options"])?.Properties().FirstOrDefault(p => ObjectInfo<ToolboxObjectInfo>(p.Name).Guid == objectGuid);
            if (stored == null)
            {
                return null;
            }

            return _objectOptions[objectGuid] = ((JObject)stored.Value).Properties().ToDictionary(o => o.Name, o => (string)o.Value);
        }

        /// <summary>
        /// The object with what the store says about it and whether it has options.
        /// </summary>
        private T Described<T>(T info) where T : ToolboxObjectInfo
        {
            info.HasOptions = Store.Source["options"]?[info.Caption] != null;
            var about = Store.Source["about"]?[info.Caption];
            if (about != null)
            {
                info.ObjectAbout = new ToolboxObjectAbout((string)about["description"], (string)about["donator"], null, (string)about["authors"],
                    (string)about["url"], info.Caption, null);
            }

            return info;
        }
    }
}
