/*
 * Checks and normalises SMILES strings: tests for stereo, mixture and polymer forms, plus
 * unification, Kekule conversion and unification in 2D.
 */
namespace RENDALOR.Toolbox.Interfaces.System
{
    public interface ISmilesUnifier
    {
        bool IsStereoSmiles(string smiles);
        bool IsMixture(string smiles);
        bool IsPolymer(string smiles);
        string Unify(string smiles);
        string ToKekuleForm(string smiles);
        string UnifyIn2D(string smiles);
    }
}
