using System;
using System.Collections.Generic;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <summary>
    /// Additional error log informations - these informations are stored until first access to the report mode - where they are logged.
    /// </summary>
    [Serializable]
    public sealed class ErrorLogInfo {
        List<String> _elog;

        /// <summary>
        /// Registration of the ExceptionEventArgs with possible errors during the initialization.
        /// </summary>
        /// <param name="result">Is result value for the given initialization method?</param>
        /// <param name="log">Start logging informations - whether there are any issues.</param>
        public ErrorLogInfo(Boolean result, List<String> log) {
            // The list is kept by reference, not copied. Within one domain, later changes to it
            // show through Log, and a null list makes Log null.
            _elog = log;
            Result = result;
        }

        /// <summary>
        /// Log Content (Additional informations about the issues, that came up during initialitzation)
        /// </summary>
        public IReadOnlyList<String> Log => _elog;

        /// <summary>
        /// Valid initialization (or deserialization).
        /// </summary>
        public Boolean Result { get; private set; }
    }
}
