/*
 * Disposable lookup of chemical names. It returns one list for a structure, a sequence of lists
 * for many structures, or names for a registered substance, with substance sources passed in.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Toolbox.General.Substance.QA;
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IChemicalNamesRepository : IDisposable
    {
        IReadOnlyList<string> GetNames(IStructure pair);
        IEnumerable<IReadOnlyList<string>> GetNames(IReadOnlyList<IStructure> structures, IEnumerable<ISubstanceSource> sources);
        IReadOnlyList<string> GetNames(RegisteredSubstance substance, IEnumerable<ISubstanceSource> sources);        
    }
}
