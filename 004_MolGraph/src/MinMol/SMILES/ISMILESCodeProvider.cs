using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Writes the SMILES code of a single atom (without bonds and ring closures).
    /// </summary>
    public interface ISMILESCodeProvider
    {
        string GetSMILESCode(IConnectedAtom atom);
    }
}
