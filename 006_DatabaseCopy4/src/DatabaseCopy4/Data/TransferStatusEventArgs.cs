/*
 * Event data for transfer progress: a source name, a substance counter and status text.
 */
using System;

namespace Toolbox.DatabaseCopy4.Data
{
    public class TransferStatusEventArgs : EventArgs
    {
        public string Source { get; set; }

        public int CounterSubstance { get; set; }

        public string StatusInfo { get; set; }

    }
}
