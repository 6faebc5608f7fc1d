using System;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Identifies a toolbox object: its guid, caption and version.
    /// </summary>
    public class ToolboxObjectId
    {
        public ToolboxObjectId(Guid guid, string caption, string version = null)
        {
            Guid = guid;
            Caption = caption;
            Version = version;
        }

        public Guid Guid { get; }

        public string Caption { get; }

        public string Version { get; }

        public override string ToString() => Caption;
    }
}
