/*
 * Turns a help bit sent by the client into a UI notification with clickable actions. The help bit
 * type is mapped to a notification type. When the current state's list is a gap-filling list,
 * marking and highlighting actions are added for the active gap-filling session. The help bit's
 * own extra actions follow, each run through the extra-actions service with arguments built from
 * the UI state and the help bit's producer.
 */
using System;
using System.Linq;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Controls;
using RENDALOR.UI.WPF.Tools.Models;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.ExtraActions;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Services;
using Toolbox.Declarations;
using Toolbox.General.Helper;
using Toolbox.Modules.Input.Properties;
using CommonServiceLocator;

namespace Toolbox.Modules.Input.Helpers
{
    public static class HelpBitHelper
    {
        /// <summary>
        /// Warning maps to Kill and Information maps to Start; every other type falls back to Info.
        /// </summary>
        private static NotificationType TranslateType(HelpBitType type)
        {
            switch (type)
            {
                case HelpBitType.Warning:
                    return NotificationType.Kill;

                case HelpBitType.Information:
                    return NotificationType.Start;

                default:
                    return NotificationType.Info;
            }
        }

        public static Notification CreateNotification(ClientHelpBit helpBit, ToolboxUiState state)
        {
            // Recently the IGapFillingService interface was created holding a function to mark
            // data points and setting the selection mode, but at the time of implementing the
            // notification the GapfillingService and the respective client implementation were
            // not updated hence I used here the interface IGapFillingStateList instead to hold
            // the function for marking specific data only for gap-filling
            var result = new Notification(helpBit.Message, TranslateType(helpBit.Type));
            // One argument object is built up front and shared by every extra action created
            // below.
            var args = new ExtraActionsClientArgs(state, helpBit.Producer);

            // The service is resolved once, when the notification is built, not when an action is
            // clicked.
            var actionService = ServiceLocator.Current.GetInstance<IExtraActionsService>();

            // Check special cases which is done for gapfilling notifications
            var gapfillingList = state.List as IGapFillingStateList;
            if (gapfillingList != null)
            {
                // The mark action is offered only when the help bit carries a calculator guid
                // other than the default one.
                if (!helpBit.MarkByWsCalculatorGuid.Equals(default(Guid)))
                {
                    result.Actions.Add(new NamedAction(Lang.ResourceManager.Translate("Action.MarkDataPoints"), () =>
                    {
                        // The session is read when the action runs, so it targets whichever
                        // gap-filling session is active then, and the view call goes through the
                        // application dispatcher.
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            gapfillingList.ActiveGapFillingSession.ViewControl.MarkByWs(helpBit.MarkByWsCalculatorGuid);
                        });  
                    }));
                }
                if (helpBit.HighlightSameSmilesAsTarget)
                {
                    result.Actions.Add(new NamedAction(Lang.ResourceManager.Translate("Action.HighlightChemicals"), () =>
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            gapfillingList.ActiveGapFillingSession.ViewControl.HighlightChemicalsWithTheSameSmilesAsTarget(gapfillingList);
                        });  
                    }));
                }
                // A null or empty id list adds no action.
                if (helpBit.HighlightDataIds != null && helpBit.HighlightDataIds.Any())
                {
                    result.Actions.Add(new NamedAction(Lang.ResourceManager.Translate("Action.HighlightDataPoints"), () =>
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            gapfillingList.ActiveGapFillingSession.ViewControl.HighlightDataIds(helpBit.HighlightDataIds, gapfillingList);
                        });  
                    }));
                }
            }

            // Gap-filling actions always come first, followed by the help bit's own actions in
            // their original order.
            foreach (var action in helpBit.Actions)
            {
                result.Actions.Add(new NamedAction(action.Caption, () => actionService.ExecuteExtraAction(action, args)));
            }

            return result;
        }
    }
}
