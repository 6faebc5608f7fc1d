/*
 * Drives the shell's progress bar from three sources: a list of begun progress tokens, the
 * client's current task, and an indeterminate task name. Every change to these sources posts Show
 * to the UI thread, and Show rebinds the label and bar to the newest token or falls back to the
 * other two. Stop interrupts the client's task and cancels only the newest token. A token stays in
 * the list until it raises ProgressFinished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Toolbox.Client;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The progress bar of the shell, with its Stop button. It shows the last progress begun, else the client's
    /// running task, else the indeterminate task set; Stop interrupts the client's task and cancels the progress shown.
    /// </summary>
    [Export(typeof(IProgressPanel))]
    public class ProgressPanel : IProgressPanel
    {
        private readonly ToolboxClient client;
        private readonly List<PanelProgressToken> progresses = new List<PanelProgressToken>();
        private readonly TextBlock taskName = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };
        private readonly ProgressBar bar = new ProgressBar { Width = 250, Height = 16, Margin = new Thickness(4) };
        private readonly Button stop = new Button { Content = "Stop", Margin = new Thickness(4) };
        private string indeterminateTaskName;

        [ImportingConstructor]
        public ProgressPanel(IToolboxClientService clientService)
        {
            // The client service must supply a ToolboxClient, otherwise this cast throws
            // InvalidCastException.
            this.client = (ToolboxClient)clientService.Client;
            // The event may be raised off the UI thread, so Show is posted to the dispatcher.
            this.client.CurrentTaskChanged += (sender, e) => OnUiThread(Show);
            this.stop.Click += (sender, e) => InterruptCurrentTask();
            DockPanel.SetDock(this.stop, Dock.Right);
            DockPanel.SetDock(this.bar, Dock.Right);
            // Stop docks rightmost, the bar sits to its left, and the label fills the rest; the
            // panel stays collapsed until Show finds something to display.
            View = new DockPanel { Visibility = Visibility.Collapsed, Children = { this.stop, this.bar, this.taskName } };
        }

        public event EventHandler<ProgressToken> TaskInterrupted;

        internal DockPanel View { get; }

        public ProgressToken BeginProgress(string taskName, int maxValue)
        {
            return Begin(new PanelProgressToken(taskName, maxValue));
        }

        public ProgressToken BeginIndeterminate(string taskName = null)
        {
            // Uses a maximum of 0 and is marked indeterminate, so the bar animates without a
            // value.
            return Begin(new PanelProgressToken(taskName, 0) { IsIndeterminate = true });
        }

        public void SetIndeterminate(string taskName, bool isIndeterminate, bool atomic = false)
        {
            OnUiThread(() =>
            {
                // Passing false clears the name whatever taskName is given.
                this.indeterminateTaskName = isIndeterminate ? taskName : null;
                Show();
            });
        }

        /// <summary>
        /// Interrupts the client's running task and cancels the progress shown (its owner disposes of it).
        /// </summary>
        public void InterruptCurrentTask()
        {
            // The client's task is interrupted even when no token is shown.
            this.client.InterruptCurrentTask();
            // Only the newest token is cancelled, and earlier tokens keep running.
            var progress = this.progresses.LastOrDefault();
            if (progress == null)
            {
                return;
            }

            // The token is not removed here; it leaves the list when its ProgressFinished is
            // raised.
            progress.Cancel();
            // Raised on the caller's thread, after the token has been cancelled.
            TaskInterrupted?.Invoke(this, progress);
        }

        private ProgressToken Begin(PanelProgressToken progress)
        {
            progress.IsVisible = true;
            // Removal is posted to the UI thread, like the add, so the list is only ever changed
            // there.
            progress.ProgressFinished += (sender, e) => OnUiThread(() =>
            {
                this.progresses.Remove(progress);
                Show();
            });
            // The add is queued, so the token is returned before it is in the list; a later finish
            // posts after this add and runs after it.
            OnUiThread(() =>
            {
                this.progresses.Add(progress);
                Show();
            });
            return progress;
        }

        /// <summary>
        /// Shows the last progress begun, else the client's task, else the indeterminate task; hides the panel when there is none.
        /// </summary>
        private void Show()
        {
            var progress = this.progresses.LastOrDefault();
            var task = this.client.CurrentTask;
            // Cleared first so the previous token's bindings do not keep driving the label and
            // bar.
            BindingOperations.ClearAllBindings(this.taskName);
            BindingOperations.ClearAllBindings(this.bar);

            if (progress != null)
            {
                this.taskName.SetBinding(TextBlock.TextProperty, new Binding(nameof(ProgressToken.TaskName)) { Source = progress });
                this.bar.SetBinding(ProgressBar.MaximumProperty, new Binding(nameof(ProgressToken.MaxValue)) { Source = progress });
                this.bar.SetBinding(ProgressBar.ValueProperty, new Binding(nameof(ProgressToken.Value)) { Source = progress });
                this.bar.SetBinding(ProgressBar.IsIndeterminateProperty, new Binding(nameof(ProgressToken.IsIndeterminate)) { Source = progress });
            }
            else
            {
                // With no token, the label shows the client's task caption, or else the
                // indeterminate name, and the bar just animates.
                this.taskName.Text = task?.Caption ?? this.indeterminateTaskName;
                this.bar.IsIndeterminate = true;
            }

            // Stop is enabled for a token or a cancelable client task, so an indeterminate name
            // alone leaves it disabled.
            this.stop.IsEnabled = progress != null || task?.Cancelable == true;
            // The panel is visible when any of the three sources has something, and collapses when
            // none does.
            View.Visibility = progress != null || task != null || this.indeterminateTaskName != null ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnUiThread(Action action)
        {
            // BeginInvoke queues the action and does not wait, and actions queued at the same
            // priority run in order.
            View.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// A progress shown by the panel; Stop cancels its token.
        /// </summary>
        private sealed class PanelProgressToken : ProgressToken
        {
            /// <summary>
            /// Each token has its own source, so cancelling one leaves the others running.
            /// </summary>
            private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

            public PanelProgressToken(string taskName, int maxValue)
                : base(taskName, maxValue)
            {
                // Exposes this source's token through the base class, so the progress owner can
                // observe Stop.
                CancellationToken = this.cancellation.Token;
            }

            public void Cancel() => this.cancellation.Cancel();
        }
    }
}
