/*
 * Metabolism object info adding an observed flag and a product name.
 */
using Toolbox.Declarations;

namespace Toolbox.General.Objects
{
    public interface IMetabolismToolboxObjectInfo : IToolboxObjectInfo
    {
        bool IsObserved { get; }
        string ProductName { get; }
    }
}
