/*
 * Event data listing the context ids of the selected chart items. The single-int constructor wraps
 * its id in a one-element array. The sequence constructor stores the given sequence as passed,
 * with no copy and no null check.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.Charts
{
    public class ChartSelectionChangedEventArgs : EventArgs
    {
        public ChartSelectionChangedEventArgs(int contextId)
        {
            SelectedContextIds = new[] {contextId};
        }

        public ChartSelectionChangedEventArgs(IEnumerable<int> items)
        {
            SelectedContextIds = items;
        }

        public IEnumerable<int> SelectedContextIds { get; private set; }
    }
}
