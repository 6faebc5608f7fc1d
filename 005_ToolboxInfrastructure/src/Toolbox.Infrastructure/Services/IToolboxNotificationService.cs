using RENDALOR.UI.WPF.Controls;
namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxNotificationService
    {
        void Notify(Notification notification);

        void ClearAll();
    }
}
