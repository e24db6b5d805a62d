using System;

namespace Toolbox.General.Helper
{
    /// <summary>
    /// Provides helper tools for Exception objects.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Checks if the given exception or collection of exceptions indicates that the operation has been stopped/cancelled.
        /// </summary>
        /// <param name="e">The exception to check</param>
        /// <returns>True if the exception is an operation cancelled exception, otherwise false.</returns>
        public static bool IsCanceledException(this Exception e)
        {
            if (e is OperationCanceledException)
                return true;
            // An AggregateException counts as cancelled only when every inner exception is a
            // cancellation, checked recursively through nested aggregates. Any other exception
            // type is not.
            if (!(e is AggregateException aggExc))
                return false;

            foreach (Exception exc in aggExc.InnerExceptions)
            {
                if (exc is OperationCanceledException)
                    continue;
                if (!exc.IsCanceledException())
                    return false;
            }
            // An AggregateException with no inner exceptions also returns true.
            return true;
        }
    }
}
