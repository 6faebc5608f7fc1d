/*
 * Pairs a text with a check state and raises IsCheckedChanged only when that state really changes.
 */
using System;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements
{
    /// <summary>
    /// A text with a check box.
    /// </summary>
    public class CheckString
    {
        private bool _isChecked;

        public string Text { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Setting the current value again returns here, so no event fires.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                IsCheckedChanged?.Invoke();
            }
        }

        public event Action IsCheckedChanged;
    }
}
