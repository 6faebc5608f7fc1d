/*
 * Enables an extra action, exported under two contract names, from the current UI state supplied
 * by an imported service. It first copies the state's chemical onto the decorated command when the
 * command has none, then enables only if the state has a document, list and chemical and a
 * producer captioned "Metabolism/Transformation" exists anywhere in the list's producer tree.
 */
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Extensibility.MenuContexts;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using System.Collections.Generic;
using Toolbox.General.EndpointTree;
using Toolbox.Modules.ExtraActionsMenuProviders.MenuItemProviders;


namespace Toolbox.Modules.Menus.ExtraActionDecorators
{
    [Export("4F792E69-1913-48EE-B92E-A07471A98437", typeof(ExtraActionCommandDecorator))]
    [Export("9DD46DFE-6962-40EC-AC58-43D20BEAFC98", typeof(ExtraActionCommandDecorator))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_EAD_ShowMetabolicMap : ExtraActionCommandDecorator
    {
        private ICurrentUIStateService _uiStateService;

        [Import]
        public ICurrentUIStateService UIStateService 
        {
            get { return _uiStateService; }
            set { _uiStateService = value;}
        }
        
        public override bool CanExecute(object parameter)
        {
            var state = UIStateService.GetCurrentState();
            if (DecoratedCommand is ExtraActionCommand cmd)
            {
                // The chemical is copied even when the method then returns false, e.g. for a state
                // with a chemical but no document.
                if (cmd.Chemical == null && state != null && state.Chemical != null)
                {
                    cmd.SetChemical(state.Chemical);
                }
            }
            if(state == null || state.Document == null || state.List == null || state.Chemical == null)
                return false;
          
            
            var list = state.List;

            if (!AnyProducer(list.RootProducers,p => p.Caption != null && p.Caption.Equals("Metabolism/Transformation")))
                return false;
                
            return true;

            // Depth-first search over each producer and its child nodes, stopping at the first
            // match; an empty sequence yields false.
            bool AnyProducer(IEnumerable<IResultProducer> producers, System.Predicate<IResultProducer> predicate)
            {
                foreach (var p in producers)
                {
                    if(predicate(p) || AnyProducer(p.ChildNodes, predicate))
                        return true;
                }
                return false;
            }
        }
    }
}
