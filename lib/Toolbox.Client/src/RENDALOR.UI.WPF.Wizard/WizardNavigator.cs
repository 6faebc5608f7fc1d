using System;
using System.Linq;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;

namespace RENDALOR.UI.WPF.Wizard
{
    /// <summary>
    /// The walk of the wizard window through the items of a wizard: the item shown now and the state of each item.
    /// An item becomes <see cref="WizardItemState.CompletedAndIsCurrentlyVisited"/> when it is shown and
    /// <see cref="WizardItemState.CompletedButIsCurrentlyNotVisited"/> when it is left; Back and Next pass over ignored
    /// items; the wizard can be finished once no item is left <see cref="WizardItemState.Undefined"/>.
    /// </summary>
    public class WizardNavigator
    {
        private readonly WizardItemState[] _states;

        public WizardNavigator(int count)
        {
            _states = new WizardItemState[count];
            Current = -1;
        }

        /// <summary>
        /// The state of an item changed (its index and new state).
        /// </summary>
        public event EventHandler<WizardItemStateChangedEventArgs> StateChanged;

        public int Count => _states.Length;

        /// <summary>
        /// Gets the index of the item shown now, -1 before the first is shown.
        /// </summary>
        public int Current { get; private set; }

        public WizardItemState this[int index] => _states[index];

        public int Next => Find(Current + 1, 1);

        public int Previous => Find(Current - 1, -1);

        public bool CanGoNext => Next >= 0;

        public bool CanGoBack => Previous >= 0;

        public bool CanFinish => _states.All(s => s != WizardItemState.Undefined);

        public void SetState(int index, WizardItemState state)
        {
            if (_states[index] == state)
            {
                return;
            }

            _states[index] = state;
            StateChanged?.Invoke(this, new WizardItemStateChangedEventArgs(index, state));
        }

        /// <summary>
        /// Shows the item at <paramref name="index"/>; an ignored item is not shown.
        /// </summary>
        /// <returns>Whether the item is shown now</returns>
        public bool MoveTo(int index)
        {
            if (index < 0 || index >= Count || _states[index] == WizardItemState.Ignored)
            {
                return false;
            }

            if (Current >= 0 && Current != index && _states[Current] != WizardItemState.Ignored)
            {
                SetState(Current, WizardItemState.CompletedButIsCurrentlyNotVisited);
            }

            Current = index;
            SetState(index, WizardItemState.CompletedAndIsCurrentlyVisited);
            return true;
        }

        private int Find(int from, int step)
        {
            for (var i = from; i >= 0 && i < Count; i += step)
            {
                if (_states[i] != WizardItemState.Ignored)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
