/*
 * Base for Prism modules: subclasses put startup work in InitializeOverride, and an exception from
 * it is stored, wrapped, in ToolboxComposition.LastError and then rethrown with its stack.
 */
using Prism.Ioc;
using Prism.Modularity;

namespace Toolbox.Infrastructure
{
    public abstract class ToolboxModule : IModule
    {
        public virtual void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }

        public virtual void OnInitialized(IContainerProvider containerProvider)
        {
            try
            {
                InitializeOverride();
            }
            catch (System.Exception e)
            {
                ToolboxComposition.LastError = e;
                throw;
            }
        }

        public abstract void InitializeOverride();
    }
}
