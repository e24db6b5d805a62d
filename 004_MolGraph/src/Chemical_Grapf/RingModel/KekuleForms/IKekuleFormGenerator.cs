using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.RingModel.KekuleForms
{
    /// <summary>
    /// Kekulé forms of a molecule with aromatic rings.
    /// </summary>
    public interface IKekuleFormGenerator
    {
        IList<IAtomsGraph<IConnectedAtom>> GetAllKekuleForms(IAtomsGraph<IConnectedAtom> molecule);

        IList<string> GetAllKekuleSmiles(IAtomsGraph<IConnectedAtom> molecule);
    }
}
