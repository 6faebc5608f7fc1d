using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;

namespace Toolbox.Shared.ToolboxObjectsMetadata
{
    /// <summary>
    /// The description of an applicability domain of a prediction model.
    /// </summary>
    public class DomainToolboxObjectInfo : ToolboxObjectInfo, IDomainToolboxObjectInfo
    {
    }
}
