/*
 * Adapts a .NET cancellation token to ICancellationToken, passing both the check and the throw
 * straight to the wrapped token.
 */
using System.Threading;

namespace RENDALOR.Threading.Control
{
    /// <summary>
    /// An <see cref="ICancellationToken"/> over a .NET <see cref="CancellationToken"/>.
    /// </summary>
    public class DomainCancellationToken : ICancellationToken
    {
        private readonly CancellationToken _token;

        public DomainCancellationToken(CancellationToken token)
        {
            _token = token;
        }

        public bool IsCancellationRequested => _token.IsCancellationRequested;

        public void ThrowIfCancellationRequested()
        {
            // Throws OperationCanceledException once cancellation is requested; otherwise returns
            // at once.
            _token.ThrowIfCancellationRequested();
        }
    }
}
