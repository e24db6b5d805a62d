/*
 * Carries the context ids selected in a chart as event data: either a single id wrapped in a
 * one-element array, or a given sequence.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.Charts
{
    public class ChartSelectionChangedEventArgs : EventArgs
    {
        public ChartSelectionChangedEventArgs(int contextId)
        {
            this.SelectedContextIds = new int[] { contextId };
        }

        public ChartSelectionChangedEventArgs(IEnumerable<int> items)
        {
            // The sequence is stored by reference and is not copied; null is accepted.
            this.SelectedContextIds = items;
        }

        public IEnumerable<int> SelectedContextIds { get; private set; }
    }
}
