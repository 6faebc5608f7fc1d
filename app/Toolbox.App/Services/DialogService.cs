/*
 * Implements the shell's dialogs with WPF. Every window is built and shown through OnUiThread,
 * which runs the work on the application dispatcher and blocks the caller until the dialog closes,
 * so these methods can be called from any thread. Most dialogs are DialogWindow instances whose
 * buttons answer true, false or null. The methods turn that answer into a bool and write ref or
 * out values back only when the user accepts. SaveFile and OpenFile share LastOpenFileDir, which
 * each accepted choice moves to the chosen file's folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The shell's messages, confirmations, selections, inputs and file dialogs, over plain WPF windows and the WPF
    /// file dialogs, shown on the UI thread over the main window.
    /// </summary>
    [Export(typeof(IDialogService))]
    public class DialogService : IDialogService
    {
        private const string DefaultCaption = "Toolbox";

        /// <summary>
        /// Start folder for SaveFile and OpenFile. AskFile replaces it with the folder of each
        /// accepted file.
        /// </summary>
        public string LastOpenFileDir { get; set; }

        [Import]
        public IToolboxMenuService MenuService { get; set; }

        public void ShowMessage(string message, string caption = null, IEnumerable<KeyValuePair<string, string>> details = null,
            TextAlignment textAlignment = TextAlignment.Left)
        {
            // The Ask result is discarded; OnUiThread needs a returning function, so it is passed
            // through unused.
            OnUiThread(() =>
            {
                var content = new StackPanel { Children = { Text(message, textAlignment) } };
                foreach (var detail in details ?? Enumerable.Empty<KeyValuePair<string, string>>())
                {
                    // Details always appear left-aligned, one "Key: Value" line each, below the
                    // message.
                    content.Children.Add(Text($"{detail.Key}: {detail.Value}", TextAlignment.Left));
                }

                return new DialogWindow(caption ?? DefaultCaption, content).WithButton("OK", true).Ask();
            });
        }

        public bool Confirm(string message, string caption = null, bool skippable = false,
            TextAlignment textAlignment = TextAlignment.Center, int width = 550, int height = 200)
        {
            // Without a cancel button ConfirmWithCancel never reports a cancel, so this is true
            // only when the user answers Yes.
            return ConfirmWithCancel(message, caption, false, out bool result, skippable, textAlignment, width, height) && result;
        }

        /// <summary>
        /// Asks yes or no (or cancel); false when cancelled, otherwise <paramref name="result"/> is the answer.
        /// </summary>
        public bool ConfirmWithCancel(string message, string title, bool showCancel, out bool result, bool skippable = false,
            TextAlignment messageAlignment = TextAlignment.Center, int width = 550, int height = 200)
        {
            bool? answer = OnUiThread(() =>
            {
                var window = new DialogWindow(title ?? DefaultCaption, Text(message, messageAlignment),
                    new DialogOptions { Width = width, Height = height, CanResize = false });
                window.WithButton("Yes", true).WithButton("No", false);
                if (showCancel)
                {
                    window.WithButton("Cancel", null);
                }

                return window.Ask();
            });
            // Only Yes makes the result true. No, Cancel and closing the window all give false.
            result = answer == true;
            // Without a cancel button, closing the window counts as an answer (No). With one, a
            // null answer, from Cancel, Escape or the close box, counts as cancelled.
            return answer != null || !showCancel;
        }

        public bool ShowDialog(Window dialog, WindowStartupLocation location = WindowStartupLocation.CenterOwner)
        {
            return OnUiThread(() =>
            {
                dialog.WindowStartupLocation = location;
                // The main window becomes the owner only when it is visible and the dialog has
                // none yet.
                DialogWindow.SetOwner(dialog);
                return dialog.ShowDialog() == true;
            });
        }

        public Task<bool> ShowDialogAsync(Window dialog, WindowStartupLocation location = WindowStartupLocation.CenterOwner)
        {
            // The call is queued on the dispatcher and the task completes when the dialog closes.
            // ShowDialog's own Invoke then runs directly, because it is already on the UI thread.
            return Application.Current.Dispatcher.InvokeAsync(() => ShowDialog(dialog, location)).Task;
        }

        public void ShowAboutDialog()
        {
            // The version is that of the entry assembly. It is blank when there is none.
            var program = Assembly.GetEntryAssembly()?.GetName();
            ShowMessage("Toolbox client", "About the Toolbox",
                new[] { new KeyValuePair<string, string>("Version", program?.Version?.ToString()) }, TextAlignment.Center);
        }

        public bool RequestInput<T>(string dialogTitle, string requestText, T defaultValue, out T result)
        {
            string text = null;
            bool accepted = OnUiThread(() =>
            {
                var input = new TextBox { Text = defaultValue?.ToString(), MinWidth = 250 };
                var window = new DialogWindow(dialogTitle, new StackPanel { Children = { Text(requestText, TextAlignment.Left), input } });
                // Focus moves to the box once the window has loaded, so the user can type at once.
                window.Loaded += (sender, e) => input.Focus();
                bool ok = window.WithButton("OK", true).WithButton("Cancel", null).Ask() == true;
                // The text is read inside the UI-thread call because the box belongs to that
                // thread.
                text = input.Text;
                return ok;
            });
            // The result keeps the default on cancel and on a failed conversion.
            result = defaultValue;
            if (accepted)
            {
                try
                {
                    // The type's converter parses the text. With int, "12" gives 12, while "12a"
                    // throws, so the method returns false.
                    result = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(text);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return accepted;
        }

        public bool SelectOne(string dialogTitle, string selectorType, IEnumerable<object> items, ref object selectedItem, DialogOptions options = null)
        {
            // A ref parameter cannot be captured by the lambda, so a local copy travels to the UI
            // thread and back.
            object selected = selectedItem;
            bool accepted = OnUiThread(() =>
            {
                // An empty menu is attached so that ContextMenuOpening fires. The handler cancels
                // the opening when FillObjectMenu finds no items.
                var list = new ListBox { ItemsSource = items.ToList(), SelectedItem = selected, MaxHeight = 400, ContextMenu = new ContextMenu() };
                list.ContextMenuOpening += (sender, e) => e.Handled = !FillObjectMenu(list);
                bool ok = new DialogWindow(dialogTitle, list, options).WithButton("OK", true).WithButton("Cancel", null).Ask() == true;
                selected = list.SelectedItem;
                return ok;
            });
            // Pressing OK with nothing selected still counts as accepted and sets selectedItem to
            // null.
            if (accepted)
            {
                selectedItem = selected;
            }

            return accepted;
        }

        /// <summary>
        /// Fills the list's context menu with the items the parts give for the selected toolbox object; false when there are none.
        /// </summary>
        private bool FillObjectMenu(ListBox list)
        {
            // The menu is cleared on every opening, so items from an earlier selection do not pile
            // up.
            list.ContextMenu.Items.Clear();
            if (list.SelectedItem is IToolboxObjectInfo selected)
            {
                foreach (var item in MenuService.GetContextMenuItems(selected))
                {
                    list.ContextMenu.Items.Add(item);
                }
            }

            return list.ContextMenu.Items.Count > 0;
        }

        /// <summary>
        /// Selects one of the items, the highlighted ones in bold; <paramref name="selectedItem"/> is the selected item's object.
        /// </summary>
        public bool SelectOne(string dialogTitle, string selectorType, IEnumerable<HighlightedItemModel> items, ref object selectedItem, DialogOptions options = null)
        {
            var models = items.ToList();
            object current = selectedItem;
            // The model whose object equals the caller's current item starts selected; none does
            // when there is no match.
            object selected = models.FirstOrDefault(m => Equals(m.Obj, current));
            bool accepted = OnUiThread(() =>
            {
                var list = new ListBox { MaxHeight = 400 };
                foreach (var model in models)
                {
                    list.Items.Add(new TextBlock { Text = model.Name, Tag = model, FontWeight = model.IsHighlighted ? FontWeights.Bold : FontWeights.Normal });
                }

                // The matching text block is found by reference through its Tag.
                list.SelectedItem = list.Items.Cast<TextBlock>().FirstOrDefault(t => t.Tag == selected);
                bool ok = new DialogWindow(dialogTitle, list, options).WithButton("OK", true).WithButton("Cancel", null).Ask() == true;
                // The caller gets the model's object, not the model or its text block.
                selected = ((list.SelectedItem as TextBlock)?.Tag as HighlightedItemModel)?.Obj;
                return ok;
            });
            if (accepted)
            {
                selectedItem = selected;
            }

            return accepted;
        }

        public bool SelectMany(string dialogTitle, string selectorType, IEnumerable<object> items, ref IEnumerable<object> selectedItems, DialogOptions options = null)
        {
            // A null preselection is treated as empty.
            var selected = (selectedItems ?? Enumerable.Empty<object>()).ToList();
            bool accepted = OnUiThread(() =>
            {
                var list = new ListBox { ItemsSource = items.ToList(), SelectionMode = SelectionMode.Multiple, MaxHeight = 400 };
                // In multiple selection mode each click toggles an item; the preselected ones
                // start selected.
                selected.ForEach(item => list.SelectedItems.Add(item));
                bool ok = new DialogWindow(dialogTitle, list, options).WithButton("OK", true).WithButton("Cancel", null).Ask() == true;
                selected = list.SelectedItems.Cast<object>().ToList();
                return ok;
            });
            if (accepted)
            {
                selectedItems = selected;
            }

            return accepted;
        }

        public bool SaveFile(string defaultFileName, string defaultExtension, out string fileName, string filters = null, string dialogTitle = null)
        {
            return AskFile(new SaveFileDialog(), defaultFileName, defaultExtension, filters, dialogTitle, out fileName);
        }

        public bool OpenFile(string defaultFileName, string defaultExtension, out string fileName, string filters = null, string dialogTitle = null)
        {
            return AskFile(new OpenFileDialog(), defaultFileName, defaultExtension, filters, dialogTitle, out fileName);
        }

        /// <summary>
        /// Asks for a file in <see cref="LastOpenFileDir"/>, which then becomes the chosen file's folder.
        /// </summary>
        private bool AskFile(FileDialog dialog, string defaultFileName, string defaultExtension, string filters, string dialogTitle, out string fileName)
        {
            // Null arguments become empty strings before they reach the dialog.
            dialog.FileName = defaultFileName ?? string.Empty;
            dialog.DefaultExt = defaultExtension;
            dialog.Filter = filters ?? string.Empty;
            dialog.InitialDirectory = LastOpenFileDir ?? string.Empty;
            // A title is set only when given, so the dialog otherwise keeps its own.
            if (dialogTitle != null)
            {
                dialog.Title = dialogTitle;
            }

            // The dialog is configured on the calling thread and shown on the UI thread, owned by
            // the main window.
            bool accepted = OnUiThread(() => dialog.ShowDialog(Application.Current.MainWindow) == true);
            fileName = accepted ? dialog.FileName : null;
            if (accepted)
            {
                // For "C:\data\a.csv" the next dialog starts in "C:\data".
                LastOpenFileDir = System.IO.Path.GetDirectoryName(fileName);
            }

            return accepted;
        }

        private static TextBlock Text(string text, TextAlignment alignment)
        {
            // Text wraps at 600 pixels and leaves a 6-pixel gap below each block.
            return new TextBlock { Text = text, TextAlignment = alignment, TextWrapping = TextWrapping.Wrap, MaxWidth = 600, Margin = new Thickness(0, 0, 0, 6) };
        }

        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage image = MessageBoxImage.None)
        {
            return OnUiThread(() => MessageBox.Show(Application.Current.MainWindow, message, caption ?? DefaultCaption, buttons, image));
        }

        /// <summary>
        /// The returned task completes with the function's result once the dispatcher has run it.
        /// </summary>
        public Task<T> ShowInMainThreadAsync<T>(Func<T> function) => Application.Current.Dispatcher.InvokeAsync(function).Task;

        public string ShowSaveFileDialog(string filter, string initialDirectory)
        {
            // This dialog neither reads nor updates LastOpenFileDir.
            var dialog = new SaveFileDialog { Filter = filter ?? string.Empty, InitialDirectory = initialDirectory ?? string.Empty };
            // Null stands for a cancelled dialog.
            return OnUiThread(() => dialog.ShowDialog(Application.Current.MainWindow) == true) ? dialog.FileName : null;
        }

        public string ShowFolderBrowserDialog()
        {
            var dialog = new OpenFolderDialog();
            // Null stands for a cancelled dialog; otherwise the chosen folder's path is returned.
            return OnUiThread(() => dialog.ShowDialog(Application.Current.MainWindow) == true) ? dialog.FolderName : null;
        }

        public void RefreshAll()
        {
            OnUiThread(() =>
            {
                foreach (Window window in Application.Current.Windows)
                {
                    window.InvalidateVisual();
                }

                // The value only satisfies OnUiThread's need for a result.
                return true;
            });
        }

        /// <summary>
        /// Lets the user choose one of the toolbox objects; the objects come with no options to choose.
        /// </summary>
        public bool SelectToolboxObject(IEnumerable<ToolboxObjectInfo> objects, bool multiSelection, out ToolboxObjectId selected, out object selectionOptions)
        {
            object choice = null;
            selectionOptions = null;
            // The objects go through the plain object list. A choice counts only when OK is
            // pressed with an item selected.
            bool accepted = SelectOne(DefaultCaption, "SingleSelection", objects, ref choice) && choice != null;
            selected = accepted ? (ToolboxObjectId)choice : null;
            return accepted;
        }

        /// <summary>
        /// Dispatcher.Invoke runs the function on the UI thread, or directly when already on it,
        /// and returns its result to the waiting caller.
        /// </summary>
        private static T OnUiThread<T>(Func<T> show) => Application.Current.Dispatcher.Invoke(show);
    }
}
