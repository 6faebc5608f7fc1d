using RENDALOR.UI.WPF.Tools;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using RENDALOR.UI.WPF.Tools.Models;
using RENDALOR.UI.WPF.Windows;
using RENDALOR.Utilities;
using RENDALOR.Utilities.Excetions;
using RENDALOR.UI.Localization;
using Toolbox.Client.Declarations.QueryResults;
using Toolbox.General.Objects.Profiling;
using Toolbox.General.QueryDefinitions;
using Toolbox.Parser.Harmonized.DocumentModel;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Profilers
{
    public class SubcategorizationProfilesViewState : PredefinedProfilesMasterViewState
    {
        private bool FilterRelevantOnly(object item)
        {
            return item is TwoTierStatisticsItemContainer sContainer && sContainer.IsRelevantForWorkflow;
        }
    }
}
