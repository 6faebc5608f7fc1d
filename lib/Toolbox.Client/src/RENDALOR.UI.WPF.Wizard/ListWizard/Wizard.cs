using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace RENDALOR.UI.WPF.Wizard.ListWizard
{
    /// <summary>
    /// A wizard whose items are walked one after the other; finishing fills <see cref="Result"/> from the items and
    /// hands it to the finish action.
    /// </summary>
    /// <typeparam name="TResult">Type of the result the wizard makes</typeparam>
    public abstract class Wizard<TResult> : IWizard
    {
        /// <summary>
        /// Called with the result when the user finishes the wizard.
        /// </summary>
        public delegate Task OnWizardFinishAction(TResult result, Wizard<TResult> wizard);

        /// <summary>
        /// Called when the user cancels the wizard.
        /// </summary>
        public delegate void CancelFinishAction(Wizard<TResult> wizard);

        private readonly OnWizardFinishAction _onFinishAction;
        private readonly CancelFinishAction _cancelFinishAction;

        protected Wizard(Window ownerWindow, OnWizardFinishAction onFinishAction, CancelFinishAction cancelFinishAction)
        {
            OwnerWindow = ownerWindow;
            _onFinishAction = onFinishAction;
            _cancelFinishAction = cancelFinishAction;
        }

        /// <summary>
        /// Gets the window the wizard's dialogs belong to.
        /// </summary>
        public Window OwnerWindow { get; }

        public List<IWizardItem> Items { get; } = new List<IWizardItem>();

        public virtual string FinishWizardButtonText => "Finish";

        public virtual string RegistryName => GetType().Name;

        public abstract TResult Result { get; }

        /// <summary>
        /// Has each item fill its part of <see cref="Result"/>, stopping at the first that fails.
        /// </summary>
        public virtual SetResultErrorReport SetResult()
        {
            foreach (var item in Items)
            {
                var error = item.FillWizardResult(Result);
                if (!string.IsNullOrEmpty(error))
                {
                    return new SetResultErrorReport(item, error);
                }
            }

            return null;
        }

        public async Task<SetResultErrorReport> FinishAsync()
        {
            var error = SetResult();
            if (error != null)
            {
                return error;
            }

            if (_onFinishAction != null)
            {
                await _onFinishAction(Result, this);
            }

            return null;
        }

        public void Cancel()
        {
            _cancelFinishAction?.Invoke(this);
        }
    }
}
