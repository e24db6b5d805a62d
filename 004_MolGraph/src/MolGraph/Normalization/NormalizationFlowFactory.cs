/*
 * Defines the preset normalization pipelines, each a NormalizationFlow over a fixed, ordered list
 * of modifiers. Each pipeline is built on first access and then shared by every caller of its
 * accessor. Molecule, MoleculeCanonic and MoleculeKekuleCanonic share the same leading steps. The
 * two canonic flows pass false as the last dative-bond argument. The Kekule flow also adds
 * KekulizationModifier before canonicalization. CustomModfier instead wraps a caller's own list in
 * a new flow that is not shared.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Algorithms.Cannonization;
using System;
using System.Collections.Generic;


namespace RENDALOR.MolGraph.Normalization
{
    public class NormalizationFlowFactory
    {
        /// <summary>
        /// The true flag makes the Lazy thread-safe, so concurrent first calls still produce a
        /// single shared instance.
        /// </summary>
        static readonly Lazy<NormalizationFlow> MoleculeInputFlow =
            new Lazy<NormalizationFlow>(() => new NormalizationFlow(new List<IModifyAtomAdjacentContainer>
            {
                new ModifyMolecule(),
                new PhsophorDativeBond(true, true,true),
                new SulforDativeBond(true,true,true),
                new UnifyToDefinedBonds(),
                new RemoveDativeBonds(),
                new RadicalElectronAssigner(),
                new RemoveHydrogens()
            }), true);



         public static Lazy<NormalizationFlow> CannonicMoleculeFlow =
            new Lazy<NormalizationFlow>(() => new NormalizationFlow(new List<IModifyAtomAdjacentContainer>
            {
                new ModifyMolecule(),
                new PhsophorDativeBond(true, true,false),
                new SulforDativeBond(true,true,false),
                new UnifyToDefinedBonds(),
                new RemoveDativeBonds(),
                new RadicalElectronAssigner(),
                new RemoveHydrogens(),
                new CanonicalizationModifier(FactoryOrder.GetDefault())
            }), true);


        public static Lazy<NormalizationFlow> CannonicKekuleMolekule =
          new Lazy<NormalizationFlow>(() => new NormalizationFlow(new List<IModifyAtomAdjacentContainer>
          {
                new ModifyMolecule(),
                new PhsophorDativeBond(true, true,false),
                new SulforDativeBond(true,true,false),
                new UnifyToDefinedBonds(),
                new RemoveDativeBonds(),
                new RadicalElectronAssigner(),
                new RemoveHydrogens(),
                new KekulizationModifier(),
                new CanonicalizationModifier(FactoryOrder.GetDefault())
          }), true);



        /// <summary>
        /// Runs only CanonicalizationModifier, with none of the cleanup steps that come before it
        /// in the other flows.
        /// </summary>
        static readonly Lazy<NormalizationFlow> MoleculeCharacteristics =
          new Lazy<NormalizationFlow>(() => new NormalizationFlow(new List<IModifyAtomAdjacentContainer>
          {
                new CanonicalizationModifier(FactoryOrder.GetDefault())
          }), true);



        public static NormalizationFlow Molecule() => MoleculeInputFlow.Value;
        public static NormalizationFlow MoleculeCanonic() => CannonicMoleculeFlow.Value;
        public static NormalizationFlow MoleculeKekuleCanonic() => CannonicKekuleMolekule.Value;



        public static NormalizationFlow MoleculeCharcteristics() => MoleculeCharacteristics.Value;

        /// <summary>
        /// A new NormalizationFlowCustom is returned on each call, so editing it never changes the
        /// shared preset flows.
        /// </summary>
        public static IModifyAtomAdjacentContainer CustomModfier(IList<IModifyAtomAdjacentContainer> modfiers) => new NormalizationFlowCustom(modfiers);
   
    }
}
