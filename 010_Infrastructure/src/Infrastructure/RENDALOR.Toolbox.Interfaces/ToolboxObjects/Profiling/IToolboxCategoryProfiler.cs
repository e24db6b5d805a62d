/*
 * Profiler that judges a target against a whole category of structures, returning a result string
 * and passing a warning flag out.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling
{
    public interface IToolboxCategoryProfiler : IToolboxProfiler
    {
        string GetCategoryResult(IWorkBasket target, IReadOnlyList<IStructure> wholeCategory, out bool warningResult);
    }
}
