/*
 * Holds the progress of a long-running operation as bindable properties and implements
 * ITaskControl over that state. Worker code calls WorkItemDone or sets Value, and each property
 * setter raises PropertyChanged so a bound UI picks up the change. Cancellation is read from a
 * CancellationToken that sub-tasks made by GetSubTask share with their parent, each one level
 * deeper. Disposing the token raises ProgressFinished, so a using block around the work signals
 * when it ends.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using RENDALOR;

namespace Toolbox.Infrastructure
{
    //quick and dirty class that can be used for long running operation where you
    //want some progress notification bound to some UI object. Ideally this would be a "proper"
    //behavioral pattern that in addition could notify some logger, but this is fine for now.
    public class ProgressToken : INotifyPropertyChanged, ITaskControl, IDisposable
    {
        private int _value;
        private int _maxValue;
        private bool _isIndeterminate;
        private string _taskName;
        private string _currentItemName;
        private string _status;
        private bool _isVisible;
        private bool _meaningfulProgress;
        private int _taskLevel;

        /// <summary>
        /// Starts with an empty handler, so the event field is never null and raising it needs no
        /// null check.
        /// </summary>
        public event EventHandler Cancelled = (s, e) => { };
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler ProgressFinished;

        /// <summary>
        /// Stays at default(CancellationToken), which can never be cancelled, unless a subclass
        /// sets it or GetSubTask copies the parent's token.
        /// </summary>
        public CancellationToken CancellationToken { get; protected set; }

        public int Value
        {
            get { return this._value; }
            set
            {
                this._value = value;
                this.OnPropertyChanged();
                // NormalizedValue has no field of its own and is computed from Value, so its
                // change is raised here as well for bindings to refresh.
                this.OnPropertyChanged("NormalizedValue");
            }
        }

        public int MaxValue
        {
            get { return this._maxValue; }
            set
            {
                this._maxValue = value;
                this.OnPropertyChanged();
            }
        }

        public bool IsIndeterminate
        {
            get { return this._isIndeterminate; }
            set
            {
                this._isIndeterminate = value;
                this.OnPropertyChanged();
            }
        }

        public bool MeaningfulProgress
        {
            get { return this._meaningfulProgress; }
            set
            {
                this._meaningfulProgress = value;
                this.OnPropertyChanged();
            }
        }

        public bool IsVisible
        {
            get { return this._isVisible; }
            set
            {
                this._isVisible = value;
                this.OnPropertyChanged();
            }
        }

        public double NormalizedValue
        {
            // Percent of MaxValue as a double: Value 3 of MaxValue 12 gives 0.25 * 100 = 25.0.
            // With MaxValue 0 the double division gives NaN for Value 0 and positive infinity
            // above it, with no exception.
            get { return (((double)this.Value / this.MaxValue) * 100.0); }
            set
            {
                //nop
            }
        }

        public string TaskName
        {
            get { return this._taskName; }
            set
            {
                this._taskName = value;
                this.OnPropertyChanged();
            }
        }

        public string Status
        {
            get { return this._status; }
            set
            {
                // Equal text returns early, so repeated identical status messages raise no
                // PropertyChanged.
                if (_status == value)
                    return;
                this._status = value;
                this.OnPropertyChanged();
            }
        }

        public string CurrentItemName
        {
            get { return this._currentItemName; }
            set
            {
                this._currentItemName = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Protected, so instances come from subclasses or from GetSubTask; MeaningfulProgress
        /// starts true and Value starts at 0.
        /// </summary>
        protected ProgressToken(string taskName, int maxValue)
        {
            this.TaskName = taskName;
            this.MaxValue = maxValue;
            this.MeaningfulProgress = true;
        }

        /// <summary>
        /// Goes through the Value setter, so change notifications for both Value and
        /// NormalizedValue fire.
        /// </summary>
        public void WorkItemDone()
        {
            this.Value++;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Raised only on the Dispose() path, since Dispose(false) does nothing, so
                // listeners learn the work finished when the token is disposed.
                ProgressFinished?.Invoke(this, new EventArgs());
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this without
        /// arguments.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsCancellationRequested
        {
            // Reads the held token, so cancelling the source behind it is seen by every
            // ProgressToken holding that same token.
            get { return CancellationToken.IsCancellationRequested; } 
        }

        public CancellationToken Token
        {
            get { return CancellationToken; }
        }

        public RENDALOR.IObjectId CreateObject
        {
            get; 
        }

        public TaskFlags Flags
        {
            get; 
        }

        public int TaskLevel
        {
            get { return _taskLevel; }
        }

        public InfoLevel InfoToLogLevel { get; set; }

        public IOasisServiceContainer ServiceContainer
        {
            get { throw new NotImplementedException(); }
        }

        public IOasisLogSource Log
        {
            get { throw new NotImplementedException(); }
        }

        public void ThrowIfCancellationRequested()
        {
            CancellationToken.ThrowIfCancellationRequested();
        }

        public ITaskControl GetSubTask(IObjectId createObject, string taskName, int workItemsToDo = 0, int subTaskTimeoutMs = 0)
        {
            var subTask = new ProgressToken(taskName, workItemsToDo);
            // The child's level is the parent's plus one: a root at level 0 gives children at 1
            // and grandchildren at 2. Copying the token below ties the child's cancellation to the
            // parent's.
            subTask._taskLevel = this.TaskLevel + 1;
            subTask.CancellationToken = this.CancellationToken;

            return subTask;
        }

        public void InfoMessage(string info, InfoLevel level)
        {
            // Info text goes to Status, so identical consecutive messages are dropped by its
            // equality check.
            this.Status = info;
        }

        public void RegisterInfoMehtod(InfoMethod infoMethod, InfoLevel level)
        {
            throw new NotImplementedException();
        }

        public TaskStatus GetTaskStatus(bool includeSubTasks)
        {
            // Snapshot built from CreateObject, TaskName, MaxValue and Value, with a new empty
            // list for child statuses.
            return new TaskStatus(this.CreateObject, this.TaskName, this.MaxValue, this.Value, new System.Collections.Generic.List<TaskStatus>());
        }
    }
}
