// Stands in for the Prism library (Prism.Ioc.IContainerRegistry), which NuGet does not serve here.
// The modules register nothing through it (their parts are composed by MEF), so it has no members.
namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
    }
}
