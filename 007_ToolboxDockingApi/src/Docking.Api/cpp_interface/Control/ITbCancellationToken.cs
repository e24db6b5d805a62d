/*
 * Lets long-running work poll for cancellation or throw once cancellation is requested.
 */
namespace Toolbox.Docking.Api.Control
{
    public interface ITbCancellationToken
    {
        bool IsCancellationRequested { get; }        
        void ThrowIfCancellationRequested();
    }
}
