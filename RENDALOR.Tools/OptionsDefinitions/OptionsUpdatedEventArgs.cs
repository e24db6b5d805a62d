using System;
using RENDALOR.OptionsDefinitions.Abstraction;

namespace RENDALOR.OptionsDefinitions
{
    /// <summary>
    /// Tells that options took the values of <see cref="Origin"/>.
    /// </summary>
    public class OptionsUpdatedEventArgs : EventArgs
    {
        public OptionsUpdatedEventArgs(IOption origin)
        {
            Origin = origin;
        }

        /// <summary>
        /// The options whose values were taken.
        /// </summary>
        public IOption Origin { get; }
    }
}
