/*
 * Adapts .NET cancellation to the ICancellationToken interface used by substructure search. One
 * class wraps a token supplied by the caller. The other owns a CancellationTokenSource that
 * cancels itself after a given number of milliseconds, so it must be disposed; after that, reading
 * Token throws ObjectDisposedException.
 */
using System;
using System.Threading;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph {
    /// <summary>
    /// Tasking control for sub search task.
    /// </summary>
    public class SubsearchTaskControl : ICancellationToken {
        public SubsearchTaskControl(CancellationToken token) {
            Token = token;
        }

        public CancellationToken Token {
            get; private set;
        }

        public bool IsCancellationRequested { get { return Token.IsCancellationRequested; } }

        public void ThrowIfCancellationRequested() {
            // Throws OperationCanceledException once cancellation has been requested.
            Token.ThrowIfCancellationRequested();
        }
    }

    /// <summary>
    /// Tasking control for sub search task with explicit timeout.
    /// </summary>
    public class SubsearchTimeoutTaskControl : ICancellationToken, IDisposable {
        private readonly CancellationTokenSource _tokenSource;

        public CancellationToken Token {
            get { return _tokenSource.Token; }
        }

        public bool IsCancellationRequested { get { return _tokenSource.IsCancellationRequested; } }

        public SubsearchTimeoutTaskControl(int timeoutMs) {
            // Under the standard CancellationTokenSource rules, -1 means no timeout and smaller
            // values throw ArgumentOutOfRangeException.
            _tokenSource = new CancellationTokenSource(timeoutMs);
        }

        public void Dispose() {
            _tokenSource.Dispose();
        }

        public void ThrowIfCancellationRequested() {
            _tokenSource.Token.ThrowIfCancellationRequested();
        }
    }
}
