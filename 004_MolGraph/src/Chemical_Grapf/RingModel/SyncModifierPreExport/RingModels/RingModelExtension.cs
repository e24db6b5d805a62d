/*
 * Builds a new Molecule from the given one through its Add(mol, true) initializer and converts
 * that new molecule to the requested ring form. It returns the new molecule and uses the default
 * ring model when no transformer is passed.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.RingModel
{
    public static class MoleculeFormExtension
    {
        public static Molecule  ToRingForm(this Molecule mol, RingModels molForm, IRingModelTransformer transformer = null)
        {
            var returnMol= new Molecule { { mol, true } };

            if (transformer != null)
            {
                transformer.ToForm(returnMol, molForm);
            }
            else
            {
                FactoryRingModel.DefaultRingModel().ToForm(returnMol, molForm);
            }

            return returnMol;
        }
    }
}
