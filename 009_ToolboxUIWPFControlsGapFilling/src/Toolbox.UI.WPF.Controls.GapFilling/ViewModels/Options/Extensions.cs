using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CommonServiceLocator;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Services;
using Toolbox.UI.WPF.Controls.GapFilling.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The forms in which the options ask things of the program's services and collections.
    /// </summary>
    public static class OptionsExtensions
    {
        /// <summary>
        /// The messages of the exception and of all its inner exceptions, one a line.
        /// </summary>
        public static string GetAllMessages(this Exception exception)
        {
            // The inner chain is walked outermost first.
            var messages = new List<string>();
            for (var e = exception; e != null; e = e.InnerException)
            {
                messages.Add(e.Message);
            }

            // The first item of InnerExceptions is the InnerException already walked, so Skip(1)
            // adds only the rest. Only their own messages are added, not their inner chains.
            if (exception is AggregateException aggregate)
            {
                messages.AddRange(aggregate.InnerExceptions.Skip(1).Select(e => e.Message));
            }

            // Repeats are dropped, as when a wrapper carries the same text as its inner exception.
            return string.Join(Environment.NewLine, messages.Distinct());
        }

        /// <summary>
        /// MEF's GetExportedValue throws when there is no export, or more than one, of T.
        /// </summary>
        public static T GetInstance<T>(this CompositionContainer container) => container.GetExportedValue<T>();

        /// <summary>
        /// The text with "{X}" replaced by <paramref name="x"/>.
        /// </summary>
        public static string ReplaceX(this string text, string x) => text?.Replace("{X}", x);

        public static void RemoveAll<T>(this ObservableCollection<T> collection, Func<T, bool> match)
        {
            // The matches are copied first, since removing items while the collection is
            // enumerated throws.
            foreach (var item in collection.Where(match).ToList())
            {
                collection.Remove(item);
            }
        }

        public static void Sort<T>(this ObservableCollection<T> collection, IComparer<T> comparer)
        {
            // Items are moved, not cleared and re-added, so bound views get move notices. For [c,
            // a, b], a moves from 1 to 0, giving [a, c, b]; then b moves from 2 to 1, giving [a,
            // b, c].
            var sorted = collection.OrderBy(i => i, comparer).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                var at = collection.IndexOf(sorted[i]);
                if (at != i)
                {
                    collection.Move(at, i);
                }
            }
        }

        /// <summary>
        /// Shows a dialog that the user may leave open.
        /// </summary>
        public static void Show(this IDialogService dialogService, Window dialog, WindowStartupLocation location)
        {
            // Set before Show, since the startup location only counts when the window is first
            // shown.
            dialog.WindowStartupLocation = location;
            // An existing owner is kept, and the main window is never made its own owner.
            if (dialog.Owner == null && Application.Current?.MainWindow != dialog)
            {
                dialog.Owner = Application.Current?.MainWindow;
            }

            // Show, not ShowDialog, so the user can keep working while it is open.
            dialog.Show();
        }

        /// <summary>
        /// The caption is the fixed text "Warning", not translated.
        /// </summary>
        public static void WarningMessage(this IDialogService dialogService, string message) =>
            dialogService.ShowMessage(message, "Warning", null, TextAlignment.Center);

        /// <summary>
        /// Lets the user choose the values of a data factor to keep; false when cancelled.
        /// </summary>
        public static bool? IAODialog(this IDialogService dialogService, DataFactorBehavior behavior, string title) => ChooseValues(dialogService, behavior, title);

        public static bool? UTCDialog(this IDialogService dialogService, DataFactorBehavior behavior, string title) => ChooseValues(dialogService, behavior, title);

        /// <summary>
        /// Lets the user choose the parameter list of the descriptors.
        /// </summary>
        public static void SelectParameterDialog(this IDialogService dialogService, ChemicalParameterOption option, IEnumerable<Descriptor> descriptors)
        {
            // Each parameter list appears once, and descriptors with none are skipped.
            var lists = descriptors.Select(d => d.Source?.DataOptions?.Option?.ChemicalParameterList).Where(l => l != null).Distinct().Cast<object>().ToList();
            object selected = option.ChemicalParameterList;
            // No dialog is shown when there is no list; a cancelled dialog leaves the option
            // unchanged.
            if (lists.Count > 0 && dialogService.SelectOne("Parameter list", "ChemicalParameterList", lists, ref selected))
            {
                // A selection that is not a ChemicalParameterList sets null.
                option.ChemicalParameterList = selected as ChemicalParameterList;
            }
        }

        private static bool? ChooseValues(IDialogService dialogService, DataFactorBehavior behavior, string title)
        {
            // Both the choices and the preselection come from KeptValues.
            IEnumerable<object> selected = behavior.KeptValues.Cast<object>().ToList();
            if (!dialogService.SelectMany(title, "DataFactor", behavior.KeptValues.Cast<object>().ToList(), ref selected))
            {
                return false;
            }

            // The selection is read into a list before Clear, so a selection built lazily over
            // KeptValues is not lost when the list is emptied.
            var kept = selected.Cast<string>().ToList();
            behavior.KeptValues.Clear();
            behavior.KeptValues.AddRange(kept);
            return true;
        }
    }

    /// <summary>
    /// The project the options of the toolbox objects are set in: the toolbox objects of the client.
    /// </summary>
    public class ToolboxProject
    {
        private readonly IToolboxClient _client;

        public ToolboxProject(IToolboxClient client)
        {
            _client = client;
        }

        /// <summary>
        /// An object found among both the objects and the calculators is listed once.
        /// </summary>
        public IEnumerable<T> GetToolboxObjectInfo<T>() where T : ToolboxObjectInfo =>
            _client.ToolboxObjects.Concat(_client.Calculators).OfType<T>().Distinct();
    }

    /// <summary>
    /// The options of the toolbox objects as the gap filling asks for them.
    /// </summary>
    public static class ExecuteOptionsServiceExtensions
    {
        /// <summary>
        /// Each read makes a new project from the client the service locator gives at that time.
        /// </summary>
        extension(IExecuteOptionsService service)
        {
            /// <summary>
            /// Gets the project of the client the program works with.
            /// </summary>
            public ToolboxProject ActiveProject => new ToolboxProject(ServiceLocator.Current.GetInstance<Toolbox.Infrastructure.Services.IToolboxClientService>().Client);
        }
    }

    /// <summary>
    /// Orders descriptors by name.
    /// </summary>
    public static class DescriptorComparer
    {
        /// <summary>
        /// Case is ignored under the current culture, so "abc" and "ABC" are equal; a null name
        /// sorts before any other.
        /// </summary>
        public static IComparer<Descriptor> Comparer { get; } = Comparer<Descriptor>.Create((a, b) => string.Compare(a?.Name, b?.Name, StringComparison.CurrentCultureIgnoreCase));
    }

    /// <summary>
    /// Warnings shown from any thread.
    /// </summary>
    public static class Global
    {
        public static void ShowWarning(string message, string caption)
        {
            var dispatcher = Application.Current?.Dispatcher;
            // Called from another thread, the warning is passed to the UI thread, and Invoke waits
            // until it is dismissed. With no application dispatcher, it is shown on the calling
            // thread.
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(() => ShowWarning(message, caption));
                return;
            }

            // A null message or caption is shown as empty.
            MessageBox.Show(Application.Current?.MainWindow, message ?? string.Empty, caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>
    /// The units the descriptors chosen by their neighbourhood take.
    /// </summary>
    public static class PredefinedByRepsUnits
    {
        /// <summary>
        /// Gets the group of the periodic table (a number with no unit).
        /// </summary>
        public static RENDALOR.UoM.Interfaces.IUnitInfo NearestPeriodicTableGroup => RENDALOR.UoM.Interfaces.NoUnit.NoUnitInfo();
    }
}
