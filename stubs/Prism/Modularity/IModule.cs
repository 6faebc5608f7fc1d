// Stands in for the Prism library (Prism.Modularity.IModule, Prism 7 shape), which NuGet does not serve here.
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>
    /// A module of the program; the shell calls <see cref="RegisterTypes"/> and then <see cref="OnInitialized"/>.
    /// </summary>
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }
}
