/*
 * Only the NotSet and Unknown states have names. Any other state is an integer cast to this type.
 */
namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    public enum ValentStates
    {
        /// <summary>
        /// Zero value, so this is the default. Match treats it as a wildcard.
        /// </summary>
        NotSet = 0,

        Unknown = -1,
    }
}
