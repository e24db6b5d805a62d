using System;
using System.Threading;
using RENDALOR.Threading.Control;
using Toolbox.Docking.Api.Control;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc />
    /// <summary>
    /// Proper implementation of the IToolboxCancellationToken interface, that is inherited from the MarshalByRefObject, to enable 
    /// its cross-domain transfers.
    /// </summary>
    public class CrossDomainCancelationToken : MarshalByRefObject, ICancellationToken,ITbCancellationToken {
        /// <summary>
        /// Every member forwards to this token. This class only adds MarshalByRefObject, so a
        /// caller in another AppDomain reaches this token through a proxy instead of getting a
        /// copy.
        /// </summary>
        private readonly ITbCancellationToken _cts;

        /// <summary>
        /// Compatibility with cancellation tokens bound to the container.
        /// </summary>
        /// <param name="tokenSource">The native cancellation token source.</param>
        public CrossDomainCancelationToken(ITbCancellationToken tokenSource) {
            // There is no null check. A null source fails with NullReferenceException on the first
            // IsCancellationRequested or ThrowIfCancellationRequested call.
            _cts = tokenSource;
        }

        /// <inheritdoc />
        /// <summary>
        /// Wrapper property for <see cref="!:ICancellationToken.IsCancellationRequested" />.
        /// </summary>
        public bool IsCancellationRequested => _cts.IsCancellationRequested;


        /// <inheritdoc />
        /// <summary>
        /// Nested token - Wrapper method for  <see cref="!:ICancellationToken.ThrowIfCancellationRequested()" />.
        /// </summary>
        public void ThrowIfCancellationRequested() {
            // Whatever the wrapped token throws passes straight through to the remote caller.
            _cts.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Attaching of the cancellation token source. This method is unsecured, and unusable for the multidomain environment.
        /// </summary>
        /// <param name="cs">Cancellation token source.</param>
        public void Attach(CancellationTokenSource cs) {
        }
    }
}
