using System.Diagnostics.CodeAnalysis;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.ValenceModel;

namespace RENDALOR.MolGraph.AtomValidation {
    /// <inheritdoc cref="IDefineAtomImplicitQualifiers"/>
    /// <summary>
    /// Qualifier that serves as wrapper to add choice for only defined atoms for qualifying operations
    /// </summary>
    public class OnlyDefinedAtomsWrapper: IDefineAtomImplicitQualifiers {

        public IDefineAtomImplicitQualifiers ReadModifier { get; }

        public OnlyDefinedAtomsWrapper(IDefineAtomImplicitQualifiers modifier) {
            ReadModifier = modifier;
        }

        /// <summary>
        /// Atoms not flagged as explicitly defined are left untouched. Flagged atoms are passed on,
        /// always with the flag set to true.
        /// </summary>
        public void DefineAtom(IEditableConnectedAtom atom, bool explicitlyDefinedAtom = false) {
            if(!explicitlyDefinedAtom) return;
            ReadModifier.DefineAtom(atom, true);
        }

    }
}
