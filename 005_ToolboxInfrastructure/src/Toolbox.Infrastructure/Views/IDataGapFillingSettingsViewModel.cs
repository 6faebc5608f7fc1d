/*
 * Exposes a QSAR list collection with a refresh call and a handler that takes the deleted
 * QsarToolboxObjectInfo.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Infrastructure.Declarations;

namespace Toolbox.Infrastructure.Views
{
    public interface IDataGapFillingSettingsViewModel
    {
        IQsarListCollection QsarCollection { get; }
        void UpdateQsarsCollection();
        void OnQsarDeleted(QsarToolboxObjectInfo qsar);
    }
}
