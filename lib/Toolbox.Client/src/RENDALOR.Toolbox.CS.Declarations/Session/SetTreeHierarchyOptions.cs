using System.Linq;
using System.Collections.Generic;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// The metadata by which the data matrix groups the data below an endpoint path, by default.
    /// </summary>
    public static class SetTreeHierarchyOptions
    {
        /// <summary>
        /// The default hierarchies, one a line: the path (steps separated by '#'), then the metadata labels, tab-separated.
        /// </summary>
        private static readonly string[] DefaultHierarchy =
        {
            "Ecotoxicological Information#Aquatic Toxicity\tDuration\tTest organisms (species)",
            "Human Health Hazards#Genetic Toxicity\tTest type"
        };

        public static IEnumerable<string> DefaultHierarchyHR() => DefaultHierarchy;

        /// <summary>
        /// The metadata labels of the default hierarchies whose path holds <paramref name="path"/>, one list a hierarchy.
        /// </summary>
        public static IReadOnlyList<IReadOnlyList<string>> GetDefaultSettings(IRigidPath path)
        {
            var settings = new List<IReadOnlyList<string>>();
            foreach (var line in DefaultHierarchy)
            {
                var parts = line.Split('\t');
                var steps = parts[0].Split('#');
                if (steps.Length <= path.Count && path.Take(steps.Length).SequenceEqual(steps))
                {
                    settings.Add(parts.Skip(1).ToList());
                }
            }
            return settings;
        }
    }
}
