/*
 * Information item that also names the editor used to change it.
 */
using Toolbox.Declarations;

namespace Toolbox.General.Reporting
{
    public interface IEditableInformationItem : IInformationItem
    {
        string Editor { get; }
    }
}
