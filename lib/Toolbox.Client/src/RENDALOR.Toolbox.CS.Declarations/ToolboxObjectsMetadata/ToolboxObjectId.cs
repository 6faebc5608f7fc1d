using System;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Identity of a toolbox object: its guid, caption and version.
    /// </summary>
    public class ToolboxObjectId : IToolboxObjectId
    {
        public Guid Guid { get; set; }

        public string Caption { get; set; }

        public Version Version { get; set; }
    }
}
