/*
 * Extension methods that give a composition a stereo-free identity hash. The Guid comes from
 * Composition.ComputeHash, which reads each component as an InventorySubstance2 and hashes its
 * TwoDSmiles.RSmiles. The string form formats that Guid with "N", giving 32 hex digits with no
 * hyphens.
 */
using System;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    public static class CompositionExtensions
    {
        public static Guid HashNoStereo<T,TK>(this Composition<AbstractSubstance<T, TK>, TK> composition) where T:Input.InputSmiles where TK:UoM.Interfaces.IUnitInfo
        {
            var hashed = composition.ComputeHash(x => (x as InventorySubstance2).TwoDSmiles.RSmiles);
            return hashed;
        }
        public static string HashNoStereoString<T, TK>(this Composition<AbstractSubstance<T, TK>, TK> composition) where T : Input.InputSmiles where TK : UoM.Interfaces.IUnitInfo
        {
            var hashed = composition.HashNoStereo().ToString("N");
            return hashed;
        }
    }
}
