using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a metabolism simulator or of a database of observed metabolism.
    /// </summary>
    public class MetabolismToolboxObjectInfo : ToolboxObjectInfo, IMetabolismToolboxObjectInfo
    {
        public bool IsObserved { get; set; }

        public string ProductName { get; set; }
    }
}
