/*
 * Declares a type that exposes its CAS number through the Cas property.
 */
using RENDALOR.Tools.IDNumbers;

namespace Toolbox.General.ChemId
{
    public interface ICasRegistred
    {
        CasNumber Cas { get; }
    }
}
