using Toolbox.Infrastructure.Generic;
using Toolbox.Docking.Client.Services;
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using System.Threading.Tasks;
using System.Windows;

namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// Adds toolbox dialogs to ITbDialogService. Methods returning bool with out or ref results
    /// follow one pattern: the out value is the user's choice.
    /// </summary>
    public interface IDialogService : ITbDialogService
    {
        /// <summary>
        /// Shows default toolbox about dialog
        /// </summary>
        void ShowAboutDialog();

        Task<bool> ShowDialogAsync(Window dialog, WindowStartupLocation location= WindowStartupLocation.CenterOwner);

        /// <summary>
        /// Defaults to a 550 by 200 box with centred text. showCancel controls whether a third
        /// choice is offered.
        /// </summary>
        bool ConfirmWithCancel(string message, string title, bool showCancel, 
            out bool result, bool skippable =false, 
            TextAlignment messageAlignment = TextAlignment.Center, 
            int width = 550, int height = 200);

        bool RequestInput<T>(string dialogTitle, string requestText, T defaultValue, out T result);

        /// <summary>
        /// selectedItem is passed by ref, so it can carry a preselection in as well as the choice
        /// out.
        /// </summary>
        bool SelectOne(string dialogTitle, string selectorType, IEnumerable<object> items, ref object selectedItem, DialogOptions options = null);

        bool SelectOne(string dialogTitle, string selectorType, IEnumerable<HighlightedItemModel> items, ref object selectedItem, DialogOptions options = null);

        /// <summary>
        /// Like SelectOne, but selectedItems carries the whole selection both in and out.
        /// </summary>
        bool SelectMany(string dialogTitle, string selectorType, IEnumerable<object> items, ref IEnumerable<object> selectedItems, DialogOptions options = null);
        bool SaveFile(string defaultFileName, string defaultExtension, out string fileName, string filters = null, string dialogTitle = null);
        bool OpenFile(string defaultFileName, string defaultExtension, out string fileName, string filters=null, string dialogTitle = null);

        /// <summary>
        /// A directory held by the service, readable and writable by callers.
        /// </summary>
        string LastOpenFileDir { get; set; }

        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage image = MessageBoxImage.None);

        /// <summary>
        /// Runs <paramref name="function"/> on the main (user interface) thread.
        /// </summary>
        Task<T> ShowInMainThreadAsync<T>(Func<T> function);

        /// <summary>
        /// Asks for a file to save to; null when cancelled.
        /// </summary>
        string ShowSaveFileDialog(string filter, string initialDirectory);

        /// <summary>
        /// Asks for a directory; null when cancelled.
        /// </summary>
        string ShowFolderBrowserDialog();

        /// <summary>
        /// Redraws the views of the main window.
        /// </summary>
        void RefreshAll();

        /// <summary>
        /// Lets the user choose a toolbox object (a database, an inventory, ...) of <paramref name="objects"/>, and its options; false when cancelled.
        /// </summary>
        bool SelectToolboxObject(IEnumerable<ToolboxObjectInfo> objects, bool multiSelection, out ToolboxObjectId selected, out object selectionOptions);
    }
}
