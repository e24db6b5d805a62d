using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.Docking.Api.Control;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators
{
    /// <summary>
    /// EachToEach returns an n by n array for a list of n chemicals, so 100 chemicals give 10,000
    /// results. OneToEach returns a one-dimensional array for the same list.
    /// </summary>
    public interface ITargetCalculator :  IToolboxCalculator
    {
        /// <summary>
        /// Calculates EACH to EACH for given list
        /// </summary>
        /// <param name="list">List of chemicals</param>
        /// <param name="task">Currently used task</param>
        /// <returns>array of chemicals x chemicals</returns>
        IScalarData[,] EachToEach(IReadOnlyList<IStructure> list, IToolboxTask task);

        /// <summary>
        /// Calculates ONE to EACH for given list
        /// </summary>
        /// <param name="oneStructure">One chemical</param>
        /// <param name="list">List of chemicals</param>
        /// <param name="task">Currently used task</param>
        /// <returns>array of chemicals x chemicals</returns>
        IScalarData[] OneToEach(IStructure oneStructure, IReadOnlyList<IStructure> list, IToolboxTask task);
    }

    /// <summary>
    /// Calculator that needs only chemical and unit as its inputs
    /// </summary>
    /// <remarks>
    /// Calculator needs only chemical and unit as its inputs - aka doesn't need previous results like metabolism or prediction
    /// </remarks>
    public interface IToolboxCachebleCalculator : IToolboxCalculator
    {
        /// <summary>
        /// Returns cache information
        /// </summary>
        IToolboxCachedCalculatorInfo CalcInfo { get; }

        /// <summary>
        /// Flushes the inner cache of the calculator
        /// - Called before workflow is starting to prepare caches for even-to-even / one-to-even
        /// - Called always when calculator is loaded
        /// </summary>
        void FlushCache();
    }


    /// <summary>
    /// Information about results cached in LANLAREL system
    /// </summary>
    public interface IToolboxCachedCalculatorInfo
    {
        /// <summary>
        /// UIN of the parameter
        /// </summary>
        string Parameter { get; }
        /// <summary>
        /// Method of the parameter
        /// </summary>
        string Provider { get; }
        /// <summary>
        /// Version of the parameter - identifies the results as unique, no more trusting on method
        /// </summary>
        global::System.Version Version { get; }
        /// <summary>
        /// Defines the unit of the stored measurement
        /// </summary>
        UoM.Interfaces.IUnitInfo Unit { get; }
    }

    /// <summary>
    /// IsCacheable is only a flag. CalcInfo and FlushCache exist only on
    /// IToolboxCachebleCalculator, so code needing them must test for that interface, not just this
    /// property.
    /// </summary>
    public interface IToolboxCalculator : IToolboxObject
    {
        /// <summary>
        /// True if calculator can work with 3D structures
        /// </summary>
        bool Is3D { get; }
        /// <summary>
        /// True if results from this calculator must be regarded with care - EXPERIMENTAL not much TRUSTED
        /// </summary>
        bool IsExperimental { get; }

        /// <summary>
        /// True if target can be seek in database
        /// </summary>
        bool IsCacheable { get; }

        /// <summary>
        /// Unit of the calculated value
        /// </summary>
        UoM.Interfaces.IUnitInfo Unit { get; }
        /// <summary>
        /// Calculates the target based on already defined structure
        /// </summary>
        IScalarData Calculate(IWorkBasket target);
    }

    /// <summary>
    /// Calculator that is able to cache results itself into Enalos cache
    /// - if usecache is TRUE, then it tries to cache result (from wrapped calculator cache)
    /// </summary>
    public interface IToolboxCalculatorExternalCache : IToolboxObject
    {
        /// <summary>
        /// Calculates the target
        /// </summary>
        /// <param name="target">Basket with the target chemical and its results</param>
        /// <param name="usecache">True to use inner Enalos Cache</param>
        IScalarData Calculate(ITbBasket target, bool usecache);
    }

    /// <summary>
    /// Adds Family to describe the qualitative scale. Unit is still inherited from
    /// IToolboxCalculator.
    /// </summary>
    public interface IToolboxQualitiveCalculator : IToolboxCalculator
    {
        UoM.Interfaces.IQualitativeFamily Family { get; }
    }

    /// <summary>
    /// Additional interface to IToolboxCalculator for calculators that calculate
    /// list of values and not just plain scalar value
    /// 
    /// Calculates values in a range e.g. xxx/yyy/zzz/etc
    /// 
    /// Unit matters
    /// </summary>
    public interface IToolboxRangeCalculator : IToolboxCalculator
    {
        /// <summary>
        /// Calculates list Of values in form (xxx;yyy;zzz;etc)
        /// </summary>
        IData CalculateData(IWorkBasket target);
    }
}
