/*
 * Enumerates three positional data sources; ExtractFromDb is zero, the default.
 */
namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public enum PositionalDataSource
    {
        ExtractFromDb,
        UseParentProducers,
        UseOwnProducers
    }


}
