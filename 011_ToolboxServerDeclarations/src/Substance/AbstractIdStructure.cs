namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    using System.Threading;

    /// <summary>
    /// ID generator.
    /// </summary>
    public abstract class AbstractIdStructure
    {
        /// <summary>
        ///  Non-persistent generator of IDs
        /// </summary>
        private static int _idGen;

        /// <summary>
        ///  Uniwue ID
        /// </summary>
        private readonly int _uniqueId;

        /// <summary>
        ///  Id generator
        /// </summary>
        /// <returns>New ID</returns>
        internal static int GetSubstanceId()
        {
            // Interlocked keeps IDs unique across threads. The first ID is 1, and after
            // int.MaxValue the counter wraps to int.MinValue.
            return Interlocked.Increment(ref _idGen);
        }

        /// <summary>
        /// Count of generated Ids
        /// </summary>
        public static int GeneratedStructuresIds { get { return _idGen; } }

        /// <inheritdoc/>
        public int UniqueId { get { return _uniqueId; } }

        /// <summary>
        ///  Initializer of the instance
        /// </summary>
        protected AbstractIdStructure()
        {
            // Each construction takes a new ID, so IDs are unique within the process but restart
            // on every run.
            _uniqueId = GetSubstanceId();
        }

        /// <summary>
        /// Overrides the hashing method. It is needed for chem lists.
        /// </summary>
        /// <returns>Not unique hash of the structure - should be quite unique</returns>
        public override int GetHashCode()
        {
            // The per-instance ID gives every instance a distinct hash within a run.
            return _uniqueId;
        }

    }
}
