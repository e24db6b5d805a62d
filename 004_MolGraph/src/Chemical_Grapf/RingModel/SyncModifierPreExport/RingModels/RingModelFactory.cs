/*
 * Builds ring-model transformers, aromatize and dearomatize modifiers, and a Kekulé form
 * generator, with every call creating new instances. Each transformer pairs the ring finder from
 * FactoryRingPerception with a Hückel analyzer; they differ only in the analyzer and its flag.
 * AromaticFiveMemberedRings returns exactly what DefaultRingModel does.
 */
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.RingModel.HuckelRules;
using RENDALOR.MolGraph.RingModel.KekuleForms;

namespace RENDALOR.MolGraph.RingModel
{
    public class  FactoryRingModel
    {
        public static IRingModelTransformer DefaultRingModel()
        {
            return new RingModelTransformer(FactoryRingPerception.RingFinder(), new HuckelRuleRevised(true));
        }

        public static IRingModelTransformer AlternativeRingModel(bool aromatizeFiveMemberedRings = true)
        {
            return new RingModelTransformer(FactoryRingPerception.RingFinder(), new HuckelRuleRevised(aromatizeFiveMemberedRings));
        }

        public static IRingModelTransformer NonAromaticFiveMemberedRings()
        {
            // The only variant built on HuckelRule, which also takes the atom valence states, with
            // its flag set to false.
            return new RingModelTransformer(FactoryRingPerception.RingFinder(), new HuckelRule(FactoryAtomConfig.GetAtomValentStates(), false));
        }

        public static IRingModelTransformer AromaticFiveMemberedRings()
        {
            return DefaultRingModel();
        }

        public static IModifyAtomAdjacentContainer DefaultAromatizer()
        {
            return new RingModelAromatizeModifier(DefaultRingModel());
        }

        public static IModifyAtomAdjacentContainer DefaultDeAromatizer()
        {
            return new RingModelDeAromatizeModifier(DefaultRingModel());
        }

        public static IKekuleFormGenerator Kekulizator()
        {
            return new KekuleFormsGenerator(new HuckelRuleRevised(true), 1000);
        }
    }
}
