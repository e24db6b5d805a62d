/*
 * Declares a disposable profiler that returns the category strings assigned to a target basket.
 */
using System;
using System.Collections.Generic;
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects.Profiler
{
    public interface ITbProfiler : ITbObject , IDisposable
    {
        IEnumerable<string> GetCategoriesOf(ITbBasket target);
    }
}
