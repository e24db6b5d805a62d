/*
 * Declares a lookup that returns the sources of type T, which must be a RegisteredSource subtype,
 * for a given RegisteredSubstance.
 */
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IStructureToSourceAffiliation : ITBRepositoryBase
    {
        ICollection<T> GetSources<T>(RegisteredSubstance structure) where T : RegisteredSource;
    }
}
