using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.ValenceModel
{
    /// <summary>
    /// An atom's bonds fit no valent state of its element at its charge.
    /// </summary>
    [Serializable]
    public class ValenceException : Exception
    {
        public IAtom Atom { get; }

        public ValenceException(IAtom atom, bool unknownCharge, int explicitValence)
            : base((atom == null ? "Atom" : atom.Element.Symbol()) + (unknownCharge ? " has no valent state at charge " + (atom == null ? "" : ((int)atom.Charge).ToString())
                : " cannot have valence " + explicitValence))
        {
            Atom = atom;
        }
    }
}
