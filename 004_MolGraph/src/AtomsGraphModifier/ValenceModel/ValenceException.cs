using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.ValenceModel
{
    /// <summary>
    /// The bonds of an atom fit none of the valent states of its element at its charge.
    /// </summary>
    [Serializable]
    public class ValenceException : Exception
    {
        public IAtom Atom { get; }

        /// <summary> The element has no valent state at the charge of the atom </summary>
        public bool UnknownCharge { get; }

        public int ExplicitValence { get; }

        private static string Describe(IAtom atom, bool unknownCharge, int explicitValence)
        {
            string element = atom == null ? "atom" : atom.Element.Symbol();
            int charge = atom == null ? 0 : (int)atom.Charge;
            return unknownCharge
                ? $"No valent state of {element} with charge {charge}"
                : $"Valence {explicitValence} of {element} with charge {charge} exceeds its valent states";
        }

        public ValenceException(IAtom atom, bool unknownCharge, int explicitValence)
            : base(Describe(atom, unknownCharge, explicitValence))
        {
            Atom = atom;
            UnknownCharge = unknownCharge;
            ExplicitValence = explicitValence;
        }
    }
}
