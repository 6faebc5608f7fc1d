// Stands in for the Prism library (Prism.Ioc.IContainerProvider), which NuGet does not serve here.
// The modules resolve nothing through it (they use MEF imports and the service locator), so it has no members.
namespace Prism.Ioc
{
    public interface IContainerProvider
    {
    }
}
