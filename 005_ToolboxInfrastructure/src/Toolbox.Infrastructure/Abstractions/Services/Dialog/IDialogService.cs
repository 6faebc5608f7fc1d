using Toolbox.Infrastructure.Generic;
using Toolbox.Docking.Client.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Toolbox.Infrastructure.Services
{
    public interface IDialogService : ITbDialogService
    {
        /// <summary>
        /// Shows default toolbox about dialog
        /// </summary>
        void ShowAboutDialog();

        Task<bool> ShowDialogAsync(Window dialog, WindowStartupLocation location= WindowStartupLocation.CenterOwner);

        bool ConfirmWithCancel(string message, string title, bool showCancel, 
            out bool result, bool skippable =false, 
            TextAlignment messageAlignment = TextAlignment.Center, 
            int width = 550, int height = 200);

        bool RequestInput<T>(string dialogTitle, string requestText, T defaultValue, out T result);

        bool SelectOne(string dialogTitle, string selectorType, IEnumerable<object> items, ref object selectedItem, DialogOptions options = null);

        bool SelectOne(string dialogTitle, string selectorType, IEnumerable<HighlightedItemModel> items, ref object selectedItem, DialogOptions options = null);

        bool SelectMany(string dialogTitle, string selectorType, IEnumerable<object> items, ref IEnumerable<object> selectedItems, DialogOptions options = null);
        bool SaveFile(string defaultFileName, string defaultExtension, out string fileName, string filters = null, string dialogTitle = null);
        bool OpenFile(string defaultFileName, string defaultExtension, out string fileName, string filters=null, string dialogTitle = null);

        string LastOpenFileDir { get; set; }
    }
}
