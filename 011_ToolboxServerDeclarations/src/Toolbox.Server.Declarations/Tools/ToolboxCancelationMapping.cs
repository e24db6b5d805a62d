/*
 * Three adapters between cancellation token interfaces: one exposes an ITbCancellationToken as
 * ICancellationToken, one does the reverse, and a DomainCancellationToken built from a
 * System.Threading token is also declared as ITbCancellationToken. The two mapping classes hold no
 * state of their own and forward both members to the wrapped token.
 */
using RENDALOR.Threading.Control;
using Toolbox.Docking.Api.Control;

namespace RENDALOR.Toolbox.Server.Declarations.Tools
{
    public class ToolboxCancelationMapping : ICancellationToken
    {
        private readonly ITbCancellationToken _apiToken;

        public ToolboxCancelationMapping(ITbCancellationToken apiToken)
        {
            _apiToken = apiToken;
        }

        public bool IsCancellationRequested => _apiToken.IsCancellationRequested;

        public void ThrowIfCancellationRequested()
        {
            _apiToken.ThrowIfCancellationRequested();
        }
    }

    public class ToolboxApiCancelationMapping : ITbCancellationToken
    {
        private readonly ICancellationToken _token;

        public ToolboxApiCancelationMapping(ICancellationToken apiToken)
        {
            _token = apiToken;
        }

        public bool IsCancellationRequested => _token.IsCancellationRequested;

        public void ThrowIfCancellationRequested()
        {
            _token.ThrowIfCancellationRequested();
        }
    }

    public class ToolboxCancellationToken : DomainCancellationToken, ITbCancellationToken
    {
        /// <summary>
        /// The framework token is passed unchanged to DomainCancellationToken.
        /// </summary>
        public ToolboxCancellationToken(System.Threading.CancellationToken token)
            : base(token)
        {
        }
    }
}
