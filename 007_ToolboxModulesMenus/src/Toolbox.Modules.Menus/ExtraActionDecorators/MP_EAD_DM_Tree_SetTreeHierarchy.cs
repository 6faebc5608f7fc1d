/*
 * Enables an extra-action decorator only when its context is a data matrix cell whose list's
 * target endpoint has no producer; any other context, or a cell with no list, disables it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Extensibility.MenuContexts;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Modules.ExtraActionsMenuProviders.MenuItemProviders;


namespace Toolbox.Modules.Menus.ExtraActionDecorators
{
    [Export("D7F751FC-01CF-458A-A968-D3871F9DF722", typeof(ExtraActionCommandDecorator))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_EAD_DM_Tree_SetTreeHierarchy : ExtraActionCommandDecorator
    {
        public override bool CanExecute(object parameter)
        {
            var context = Context as DataMatrixCell;
            if (context != null)
            {
                if (context.List != null)
                {
                    // A null target endpoint also makes this true, enabling the command.
                    return context.List.TargetEndpoint?.Producer == null;
                }
            }

            return false;
        }
    }
}
