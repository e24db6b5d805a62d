using System.Diagnostics.CodeAnalysis;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.ValenceModel;
using RENDALOR.MolGraph.RingModel.HuckelRules;

namespace RENDALOR.MolGraph.AtomValidation{
    public static class FactoryAtomConfig {

        /// <summary>
        /// This one shared instance serves as define-atom, modifier, valent-state and free-valence
        /// provider, so any state it holds is shared by every caller of these getters.
        /// </summary>
        private static readonly ImplicitValenceModifier _default = new ImplicitValenceModifier(new HuckelRuleRevised(true), true, false);

        /// <summary>
        /// Gets default atom definition Modifier according to <see cref="OrbitalConfigurations"/>
        /// </summary>
        /// <returns></returns>
        public static IDefineAtomImplicitQualifiers GetDefaultDefineAtom() {
            return _default;
        }

        /// <summary>
        /// Returns empty <see cref="IDefineAtomImplicitQualifiers"/>
        /// </summary>
        /// <returns></returns>
        public static IDefineAtomImplicitQualifiers GetDummyDefineAtom() {
            // Each call returns a new no-op instance that leaves atoms unchanged.
            return new DummyDefineAtomImplicitQualifiers();
        }


        /// <summary>
        /// Gets default <see cref="IModifyAtomAdjacentContainer"/> atom-define mechanism
        /// </summary>
        /// <returns><see cref="ImplicitValenceModifier"/></returns>
        public static IModifyAtomAdjacentContainer GetDefaultDefineModifier() {
            return _default;
        }


        /// <summary>
        /// Gets valence configuration definitions, such library is used to define atom valent states.
        /// </summary>
        /// <returns></returns>
        public static IAtomValentStates GetAtomValentStates () {
            return _default;
        }

        /// <summary>
        /// Gets default free valence definition set
        /// </summary>
        /// <returns><see cref="ImplicitValenceModifier.FreeValence"/></returns>
        public static IAtomFreeValence GetAtomFreeValenceDef() {
            // Uses "as", so this returns null rather than throwing if the shared instance does not
            // implement IAtomFreeValence.
            return _default as IAtomFreeValence;
        }
    }



    public sealed class DummyDefineAtomImplicitQualifiers: IDefineAtomImplicitQualifiers {
        public void DefineAtom(IEditableConnectedAtom atom, bool explicitlyDefinedAtom = false) {
            
        }
    }

    public static class MoleculeConfigurationExtension {
        /// <summary>
        /// Defines atomic model, basic algorithm is adjusting implicit Hydrogens to yield
        /// valent free bond structure by enumerating free valence (through <see cref="IAtomFreeValence"/> implementation)   
        /// and adding implicit Hydrogens if free valence of atom is positive, otherwise <see cref="Declarations.IEditableAtomsGraph"/> is adjusted with a proper
        /// bond orders, and thus allows iteration, until no change to graph structure could be added.
        /// </summary>
        /// <remarks>
        /// This method performs operations on <see cref="IEditableAtomsGraph"/> instance and thus is considered as unstable to
        /// graph structure editing. Use with caution.
        /// </remarks>
        /// <param name="mol"></param>
        /// <param name="library"></param>
        public static void DefineImplicitQualifiers(this Molecule mol, IDefineAtomImplicitQualifiers library) {
            foreach(IEditableConnectedAtom atom in mol) {
                // An atom counts as explicitly defined when it has a non-default charge or at
                // least one explicit hydrogen; the library decides what that flag does.
                library.DefineAtom(atom, atom.Charge != default(Declarations.AtomQualifiers.Charges) || atom.HydrogensExplicit > 0);
            }
        }
    }
}
