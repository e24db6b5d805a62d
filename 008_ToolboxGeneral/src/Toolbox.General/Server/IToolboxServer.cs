using System.Collections.Generic;
using System.Threading;
using Toolbox.Declarations;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;
using Toolbox.General.Substance.QA;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Server
{
    /// <summary>
    /// Interface that represents services which can be provided by toolboxServer to its clients
    /// </summary>
    public interface IToolboxServer
    {
        #region Chemicals

        /// <summary>
        /// Search chemicals by smiles condition
        /// </summary>
        /// <param name="condition">An instance of <see cref="ICondition"/> that holds current clients options</param>
        /// <param name="smiles">A molecular formula, typically CXSMiles</param>
        /// <param name="addNotFound">A predicate where chemical will be added into the toolbox database</param>
        /// <returns>An instance of <see cref="ISearchChemResult"/> that holds the search result and message in problem</returns>
        ISearchChemResult SearchBySmiles(ICondition condition, string smiles, bool addNotFound = false);

        /// <summary>
        /// Search chemicals by cas condition
        /// </summary>
        /// <param name="condition">An instance of <see cref="ICondition"/> that holds current clients options</param>
        /// <param name="cas">Cas number of the chemical in integer representation</param>
        /// <returns>A collection of instances that implement <see cref="IChem"/> inner structure meant to represent entiries of toolbox</returns>
        IEnumerable<IChem> SearchByCas(ICondition condition, int cas);

        /// <summary>
        /// Search chemicals by cas condition or if no result by smiles 
        /// </summary>
        /// <param name="condition">An instance of <see cref="ICondition"/> that holds current clients options</param>
        /// <param name="cas">Cas number of the chemical in integer representation</param>
        /// <param name="smiles">A molecular formula, typically CXSMiles</param>
        /// <returns>A collection of instances that implement <see cref="IChem"/> inner structure meant to represent entiries of toolbox</returns>
        IEnumerable<IChem> SearchByCasSmiles(ICondition condition, int cas, string smiles);

        /// <summary>
        /// Search chemicals by name
        /// </summary>
        /// <param name="condition">An instance of <see cref="ICondition"/> that holds current clients options</param>
        /// <param name="chemName">Chemical name to search</param>
        /// <param name="options"> <see cref="SearchNameOptions"/> Could be exact match, start with and contains</param>
        /// <returns>A collection of instances that implement <see cref="IChem"/> inner structure meant to represent entiries of toolbox</returns>
        IEnumerable<IChem> SearchByName(ICondition condition, string chemName,
            SearchNameOptions options = SearchNameOptions.Contains);
        #endregion

        #region Sources

        /// <summary>
        /// Gets a list of sources available from the toolboxServer
        /// </summary>
        /// <returns>An enumeration of <see cref="ISubstanceSourceExtended"/> representing sources from toolboxServer</returns>
        IEnumerable<ISubstanceSourceExtended> GetSources();

        /// <summary>
        /// Gets all chemical IDs from certain source
        /// </summary>
        /// <param name="condition">An instance of <see cref="ICondition"/> that holds current clients options</param>
        /// <param name="source">An instance of <see cref="ISubstanceSourceExtended"/></param>
        /// <returns>An instance of <see cref="IChem"/> that holds respect to chemical from the given source</returns>
        IEnumerable<IChem> GetSourceIds(ICondition condition, ISubstanceSourceExtended source);

        /// <summary>
        /// Create new <see cref="IChem"/> from given smiles
        /// </summary>
        /// <param name="nonCanonicSmiles">A molecular formula, typically CXSMiles not canonical to build toolbox structures</param>
        /// <param name="problem">Empty string on success, the problem as string.</param>
        /// <returns>A new instance of <see cref="IChem"/> that holds chemical entity</returns>
        IChem CreateChem(string nonCanonicSmiles, out string problem);
        #endregion
        #region Unit Definitions

        /// <summary>
        /// Gets information for the unit instance of <see cref="IUnitInfo"/> class
        /// </summary>
        /// <param name="unit">The symbol of the unit</param>
        IUnitInfo GetUnitInfo(string unit);

        /// <summary>
        /// Gets information for the unit family instance of <see cref="IUnitFamily"/> 
        /// </summary>
        /// <param name="familyName">The name of the family</param>
        IUnitFamily GetUnitFamily(string familyName);
        #endregion

        /// <summary>
        /// Get available labels for the given rigid path and endpoint
        /// </summary>
        /// <param name="rigidPath">An instance of <see cref="IRigidPath"/> which holds the given position in the endpoint tree</param>
        /// <param name="endpoint">An endpoint name</param>
        /// <returns>A collection of labels</returns>
        IEnumerable<string> GetMetaDataLabels(IRigidPath rigidPath, string endpoint);

        /// <summary>
        /// Get all metadata values which are found for the given metadata label
        /// </summary>
        /// <param name="rigidPath">An instance of <see cref="IRigidPath"/> which holds the given position in the endpoint tree</param>
        /// <param name="endpoint">An endpoint name</param>
        /// <param name="metadataLabel">A metadata label to search</param>
        /// <returns>A collection of values belonging to the metadata label</returns>
        IEnumerable<string> GetMetaDataValues(IRigidPath rigidPath, string endpoint, string metadataLabel);
        /// <summary>
        /// Formats metadata and data by plugins correspond to particular endpoint
        /// </summary>
        /// <param name="description"><see cref="IDescription"/> which holds plain structure of metadata by node endpoint</param>
        /// <param name="aDataData">Instance of data that DataPoint holds</param>
        /// <returns>A dictionary of labels and their formated values</returns>
        Dictionary<string, string> GetFormatedMetadata(IDescription description, IData aDataData);

        /// <summary>
        /// Gets a chemical from the toolbox ecosystem by given unique id
        /// </summary>
        /// <param name="chemId">Represents unique id of chemical</param>
        IChem GetChemicalById(global::System.Guid chemId);

        /// <summary>
        /// Get smiles of a chemical
        /// </summary>
        /// <param name="chemical"><see cref="IChem"> Chemical entiry </see></param>
        /// <returns>Canonicalised CXsMiles of the object as string</returns>
        string GetSmiles(IChem chemical);

        /// <summary>
        /// Get cas number of a chemical
        /// </summary>
        /// <param name="chemical"><see cref="IChem"> Chemical entiry </see></param>
        /// <returns>Cas number of the chemical</returns>
        int GetCas(IChem chemical);

        /// <summary>
        /// Gets the names of the given chemical
        /// </summary>
        /// <param name="chemical"><see cref="IChem"> Chemical entiry </see></param>
        /// <returns>Array with names</returns>
        IEnumerable<string> GetNames(IChem chemical);

        /// <summary>
        /// Gets cas - smiles relation of the structure
        /// </summary>
        /// <param name="chemical"><see cref="IChem"> Chemical entiry </see></param>
        /// <returns><see cref="CasSmiRelation">Relation between cas and smiles </see></returns>
        CasSmiRelation GetCasSmiRelation(IChem chemical);

        /// <summary>
        /// Gets the registered calculator plugins
        /// </summary>
        /// <returns>A collection of <see cref="IToolboxCalculatorInfo"/> plugins registered in the application</returns>
        IEnumerable<IToolboxCalculatorInfo> GetCalculators();

        /// <summary>
        /// Gets a calculator associated with the plugin guid
        /// </summary>
        /// <param name="calculatorGuid">GUID of the plugin</param>
        /// <returns>An instance of <see cref="IToolboxCalculatorInfo"/> representing the calculator information.null if the instance is not found.</returns>
        IToolboxCalculatorInfo GetCalculator(global::System.Guid calculatorGuid);

        /// <summary>
        /// Calculates the response the the value of the calculator conducted in <see cref="IUnitInfo"/> unit.    
        /// </summary>
        /// <param name="calc">An instance of <see cref="IToolboxCalculatorInfo"/></param>
        /// <param name="chemical"> <see cref="IChem">Chemical entiry</see> </param>
        /// <param name="targetUnit">An unit in which to calculate the calculator output</param>
        /// <param name="token">A flag that allows for calculations to be cancelled</param>
        /// <returns>An instance of type <see cref="IDataPoint"/> that contains additional information for the calculated unit</returns>
        IDataPoint CalcInUnit(IToolboxCalculatorInfo calc, IChem chemical, IUnitInfo targetUnit, CancellationToken token);

        /// <summary>
        /// Calculates the response the the value of the calculator 
        /// </summary>
        /// <param name="calc">An instance of <see cref="IToolboxCalculatorInfo"/></param>
        /// <param name="chemical"> <see cref="IChem">Chemical entiry</see> </param>
        /// <param name="token">A flag that allows for calculations to be cancelled</param>
        /// <returns>An instance of type <see cref="IDataPoint"/> that contains additional information for the calculated unit</returns>
        IDataPoint Calculate(IToolboxCalculatorInfo calc, IChem chemical, CancellationToken token);

        /// <summary>
        /// Gets registered profiler plugins
        /// </summary>
        /// <returns>A collection of <see cref="IProfilerToolboxObjectInfo"/> plugins registered in the application</returns>
        IEnumerable<IProfilerToolboxObjectInfo> GetProfilers();

        /// <summary>
        /// Gets a profiler associated with the plugin guid
        /// </summary>
        /// <param name="profilerGuid">GUID of the plugin</param>
        /// <returns>An instance of <see cref="IProfilerToolboxObjectInfo"/> representing the profiler information.Null if the instance is not found.</returns>
        IProfilerToolboxObjectInfo GetProfiler(global::System.Guid profilerGuid);

        /// <summary>
        /// Gets by default metabolic scheme
        /// </summary>
        /// <param name="profilerGuid">GUID of the profiler</param>
        /// <remarks>Whether metabolism is applied depends on the schema <see cref="ToolboxObstInfo.IsObserved"/> and in the domain design of the profiler <see cref="ToolboxObstInfo.HasDomain"/></remarks>
        /// <returns>An instance of <see cref="IMetabolismToolboxObjectInfo"/>representing deault metabolism of profiler. Null if not set.</returns>
        IMetabolismToolboxObjectInfo GetMetabolism(global::System.Guid profilerGuid);

        /// <summary>
        /// Gets all profiling categories where a chemical is identified
        /// </summary>
        /// <param name="chemical"><see cref="IChem">Chemical entiry</see> </param>
        /// <param name="profiler">An instance of <see cref="IProfilerToolboxObjectInfo"/>profiling categories information for defining boundaries</param>
        /// <param name="token">A flag that allows for calculations to be cancelled</param>
        /// <returns>A collection of category names in which the chemical is identified. All others not in the result set should not be identified by the profiler.</returns>
        IEnumerable<string> GetCategoriesOf(IChem chemical, IProfilerToolboxObjectInfo profiler, CancellationToken token);

        /// <summary>
        /// Get the academic reference information for a category associated with a profiler 
        /// </summary>
        /// <param name="profilerGuid">GUID of the profiler</param>
        /// <param name="category">Name of the category within the profiling categories associated with the profiler</param>
        /// <returns>The associated information as deposited by the profiler</returns>
        string GetCategoryLiterature(global::System.Guid profilerGuid, string category);

        /// <summary>
        /// Gets registered metabolism simulator plugins
        /// </summary>
        /// <returns>A collection of <see cref="IMetabolismToolboxObjectInfo"/> plugins registered in the application</returns>
        IEnumerable<IMetabolismToolboxObjectInfo> GetSimulators();

        /// <summary>
        /// Gets a metabolism associated with the plugin guid
        /// </summary>
        /// <param name="simulatorGuid">GUID of the plugin</param>
        /// <returns>An instance of <see cref="IMetabolismToolboxObjectInfo"/> representing the metabolism information.Null if the instance is not found.</returns>
        IMetabolismToolboxObjectInfo GetSimulator(global::System.Guid simulatorGuid);

        /// <summary>
        /// Enumerates metabolites of the chemical
        /// </summary>
        /// <param name="chemical"><see cref="IChem">Chemical entiry</see> </param>
        /// <param name="simulator">An instance of <see cref="IMetabolismToolboxObjectInfo"/>metabolism scheme information for defining boundaries</param>
        /// <param name="token">A flag that allows for calculations to be cancelled</param>
        /// <returns>A collection of smiles. Including the parent substance in the first item of the list. </returns>
        IEnumerable<string> GetMetabolitesOf(IChem chemical, IMetabolismToolboxObjectInfo simulator,
            CancellationToken token);

        /// <summary>
        /// Enumerates the endpoint tree as <see cref="IRigidPath"/>
        /// </summary>
        /// <returns>A collection of paths in the endpoint tree</returns>
        IEnumerable<IRigidPath> GetEndpointTree();

        /// <summary>
        /// Gets all endpoint names at the tree positions
        /// </summary>
        /// <param name="position">An instance of <see cref="IRigidPath"/> which holds the given position in the endpoint tree</param>
        /// <returns>A collection of endpoints located in the given tree position</returns>
        IEnumerable<string> GetEndpointsAtPosition(IRigidPath position);

        /// <summary>
        /// Gets the units in which the values of the endpooint can be expressed
        /// </summary>
        /// <param name="position">The position in the endpoint tree</param>
        /// <param name="endpoint">The endpoint within <paramref name="position"/></param>
        /// <returns>A collection of unit DTOs <see cref="IUnitInfo"/></returns>
        IEnumerable<IUnitInfo> GetDataUnitsAtPosition(IRigidPath position, string endpoint);

        /// <summary>
        /// Gets data for chemical
        /// </summary>
        /// <param name="chemical"><see cref="IChem">Chemical entiry</see> </param>
        /// <param name="restrictions">An instance of <see cref="Designation"/> which defines constraints for can be requested data</param>
        /// <param name="token">A flag that allows for calculations to be cancelled</param>
        /// <returns>A collection of <see cref="IDataPoint"/>s</returns>
        IEnumerable<IDataPoint> GetData(IChem chemical, IDesignation restrictions, CancellationToken token);

        /// <summary>
        /// Gets tabular information about any of the plugins defined in ecosystem
        /// </summary>
        /// <param name="objectGuid">The plugin id</param>
        /// <returns>An instance of <see cref="ITbObjectAbout"/></returns>
        ITbObjectAbout GetAbout(global::System.Guid objectGuid);
    }
}
