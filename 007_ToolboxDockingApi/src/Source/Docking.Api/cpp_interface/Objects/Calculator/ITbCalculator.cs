/*
 * Declares a disposable calculator that computes one scalar data value from a target basket.
 */
using System;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects.Calculator
{
    /// <summary>
    /// Interface provides calculator calculation.
    /// </summary>
    public interface ITbCalculator : ITbObject, IDisposable
    {
        TbScalarData Calculate(ITbBasket target);
    }
}
