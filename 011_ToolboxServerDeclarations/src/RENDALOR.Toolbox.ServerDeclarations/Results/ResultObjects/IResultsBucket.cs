namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects
{
    using RENDALOR.Toolbox.Interfaces.Chemicals;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface object for the results bucket
    /// or any other results emitted within the Toolbox. Buckets are containers
    /// core structures support operations as Sum, GetChemicals(IEnumerable<IChem>), etc...
    /// Saving bucket data needs a IResultsBucket<IResults> splitting to simple evaluations, optimized
    /// to work with various types of data.
    /// To support combinations of various results, use the Sum operations,i.e. methodplace.results + textplace.rules, etc...
    /// </summary>
    /// <typeparam name="TResultType">Type of the result.</typeparam>
    /// <seealso cref="System.Collections.Generic.IEnumerable{System.Tuple{IStructure, TResultType}}" />
    public interface IResultsBucket<TResultType> : IBasicBucket, IEnumerable<Tuple<IStructure, TResultType>>
    {
        /// <summary>
        /// Filters the bucket without modifying the bucket itself, buckets are copied by reference only
        /// </summary>
        /// <param name="filterFunc">The filter function enriched by the data results</param>
        /// <returns></returns>
        IResultsBucket<TResultType> FilterBuckets(Func<IStructure, IEnumerable<TResultType>, IEnumerable<TResultType>> filterFunc);
        /// <summary>
        /// Adds the results (preserves the ordering of results)
        /// </summary>
        /// <param name="chem">The chem.</param>
        /// <param name="results">The results.</param>
        void AddResults(IStructure chem, IEnumerable<TResultType> results);
        /// <summary>
        /// Adds or updates the results.
        /// </summary>
        /// <param name="chem">The chem.</param>
        /// <param name="results">The results.</param>
        void AddOrUpdateResults(IStructure chem, IEnumerable<TResultType> results);
        /// <summary>
        /// Adds the single result.
        /// </summary>
        /// <param name="chem">The chem.</param>
        /// <param name="result">The result.</param>
        void AddResult(IStructure chem, TResultType result);
        /// <summary>
        /// Bags this instance with another results bucket
        /// </summary>
        /// <param name="otherResultsBucket">The other results.</param>
        void AddOther(IResultsBucket<TResultType> otherResultsBucket);


        /// <summary>
        /// Gets all results.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<TResultType> GetAllResults();
        /// <summary>
        /// Gets the chemicals.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<IStructure> GetStructures();
        /// <summary>
        /// Gets the results of.
        /// </summary>
        /// <param name="chem">The chem.</param>
        /// <param name="result">The results.</param>
        /// <returns></returns>
        bool GetResultsOf(IStructure chem, out IReadOnlyList<TResultType> result);
    }

    /// <summary>
    /// Enum allowing to get predefined bucket tpye of specific results
    /// </summary>
    [Flags]
    public enum PredefinedResultProviderType : int
    {
        /// <summary>
        /// No results(overhead)
        /// </summary>
        None = 0,
        /// <summary>
        /// Only SubstanceIDBucket for the whole infrastructure
        /// </summary>
        SubstanceId = 1,
        /// <summary>
        /// The parameters
        /// </summary>
        Parameters = 2,
        /// <summary>
        /// The endpoints
        /// </summary>
        Endpoints = 4,
        /// <summary>
        /// All.
        /// </summary>
        All = SubstanceId | Parameters | Endpoints
    }

}
