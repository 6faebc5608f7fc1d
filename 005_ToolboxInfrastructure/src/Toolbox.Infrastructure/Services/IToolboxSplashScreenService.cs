/*
 * Takes free-text and module-name progress messages and has a Stop call.
 */
namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxSplashScreenService
    {
        void Notify(string message);

        void NotifyLoadingModule(string moduleName);

        void Stop();
    }
    
}
