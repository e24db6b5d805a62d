namespace RENDALOR.Threading.Control
{
    /// <summary>
    /// Lets a long running job (a search, a calculation) see that its caller asked it to stop.
    /// </summary>
    public interface ICancellationToken
    {
        /// <summary>
        /// True once the caller asked to stop.
        /// </summary>
        bool IsCancellationRequested { get; }

        /// <summary>
        /// Throws <see cref="System.OperationCanceledException"/> once the caller asked to stop.
        /// </summary>
        void ThrowIfCancellationRequested();
    }
}
