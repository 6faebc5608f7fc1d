/*
 * Extends a toolbox object's guid, caption and version with what the object supports, and with the
 * client modules that show its options, domain and results. The calculator, database, metabolism,
 * profiler, QSAR and workflow descriptions build on it. Every property is settable and unchecked.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.ExtraAction;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a toolbox object (profiler, simulator, database, QSAR, ...) as the session reports it.
    /// </summary>
    public class ToolboxObjectInfo : ToolboxObjectId, IToolboxObjectInfo
    {
        public bool HasOptions { get; set; }

        public bool HasDomain { get; set; }

        public bool WorkWithMixtures { get; set; }

        public bool WorkWithTautomericSets { get; set; }

        public string ClientOptionsModule { get; set; }

        public string ClientDomainExplainer { get; set; }

        public string ResultsExplainer { get; set; }

        public string ClientVisualizer { get; set; }

        public ITbObjectAbout ObjectAbout { get; set; }

        public IEnumerable<ExtraActionInfo> ExtraActions { get; set; }

        public bool CanBeDeleted { get; set; }

        public override string ToString()
        {
            // Gives null when no caption was set.
            return Caption;
        }
    }
}
