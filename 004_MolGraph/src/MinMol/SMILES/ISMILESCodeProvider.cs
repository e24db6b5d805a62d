using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Writes the SMILES of one atom for the SMILES writer.
    /// </summary>
    public interface ISMILESCodeProvider
    {
        string GetSMILESCode(IConnectedAtom atom);
    }

    /// <summary>
    /// Notation of ring closure numbers.
    /// </summary>
    public interface ICycleIndicesNotation
    {
    }
}
