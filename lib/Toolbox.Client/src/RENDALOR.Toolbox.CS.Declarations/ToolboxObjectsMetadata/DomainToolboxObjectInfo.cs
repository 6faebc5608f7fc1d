using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of an applicability domain.
    /// </summary>
    public class DomainToolboxObjectInfo : ToolboxObjectInfo, IDomainToolboxObjectInfo
    {
    }
}
