namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    using RENDALOR.Toolbox.Interfaces;
    using RENDALOR.Toolbox.Interfaces.Chemicals;
    using RENDALOR.Toolbox.Interfaces.Control;
    using RENDALOR.Toolbox.Server.Declarations.Results.Profiling;
    using System.Collections.Concurrent;
    using global::Toolbox.General;
    using global::Toolbox.Docking.Api.Control;
    using System;
    using System.Threading;
    using System.Collections.Generic;
    using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
    using RENDALOR.Toolbox.CS.Declarations.Session;
    using System.Threading.Tasks;
    using RENDALOR.Toolbox.CS.Declarations.Results;

    using global::StructureMap;
    using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;

    /// <summary>
    /// Serverside counterpart of RENDALOR.Toolbox.Interfaces.Control.IToolboxTask. 
    /// For derived classes see <see cref="RENDALOR.Toolbox.Server.Declarations"/>
    /// </summary>
    public interface IDomainTask : 
        IToolboxTask, 
        ITbWorkTask, 
        ITbInitTask,
        System.IDisposable
    {
        /// <summary>
        /// aggregated fitness of all data sources in domain
        /// </summary>
        StereoMode WokSpaceMode { get; }

        /// <summary>
        /// Hides the inherited User with the server-side IToolboxUser type. Access through a base
        /// interface still yields the base member.
        /// </summary>
        new IToolboxUser User { get; }


        /// <summary>
        /// Aggregates rawlata, endpoints and metadata. Also works as sink for data.
        /// </summary>
        IDomainObjectSource DomainObjectSource { get; set; }

        /// <summary>
        /// Externaly shedule the domain task to be interrupted.
        /// </summary>
        /// <param name="newToken">
        /// New cancelation token. When Token.IsCanceled == true is set on the token
        /// the task must be canceled
        /// </param>
        void UpdateCancellationToken(CancellationToken newToken);


        /// <summary>
        /// Creates a child task with its own caption and progress maximum.
        /// </summary>
        IDomainTask CreateSubDomainTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress);


        /// <summary>
        /// Returns a task aimed at a different target structure and endpoint than this one.
        /// </summary>
        IDomainTask GetNewTargetTask(IStructure newTargetStructure, global::Toolbox.General.EndpointTree.IDesignation newTargetEndpoint);


        /// <summary>
        /// Get list of all error ToolboxTaskStatus for all objects
        /// </summary>
        /// <returns></returns>
        List<ToolboxTaskStatus> GetTotalStatus();


        /// <summary>
        /// Options handed to the parallel loops run under this task.
        /// </summary>
        ParallelOptions ParallelOptions { get; }

        bool BatchMode { get; }

        bool UseProfilingCache { get; }

        bool UseCalculatorCache { get; }

        /// <summary>
        /// ReCalcErrors, ReCalcTimeOut and ReCalcInvalid are separate switches, one for each kind
        /// of stored outcome.
        /// </summary>
        bool ReCalcErrors { get; }

        bool ReCalcTimeOut { get; }

        bool ReCalcInvalid { get; }

        /// <summary>
        /// Timeout is expressed in seconds.
        /// </summary>
        int CalculationTimeoutSec { get; }

        /// <summary>
        /// Length limit on the SMILES string for 3D work.
        /// </summary>
        int MaxSmilesLenFor3D { get; }

        ClientOptions Options { get; }


        /// <summary>
        /// Callback that takes the changed object's info and the kind of change.
        /// </summary>
        Action<ToolboxObjectInfo, ObjectChangeType> OnObjectChange { get; }

        /// <summary>
        /// List of all database sources used during profiling.
        /// </summary>
        IReadOnlyList<Sources.Database> UsedDatabases { get; }
        /// <summary>
        /// Inventory sources, listed alongside UsedDatabases.
        /// </summary>
        IReadOnlyList<Sources.Inventory> UsedInventories { get; }


        /// <summary>
        /// Wraps the given structure in the best stored object and returns them.
        /// This methos is not a bridge right now. Structure given by the IWorkBasket.TargetStructure 
        /// is always prefered to the given structure in constructor.
        /// </summary>
        /// <returns>Best prepared domain basket. See also GetNewTargetTask.</returns>
        IDomainBasket GetDomainBasket(IStructure structure);

        /// <summary>
        /// Results are cached here by calculators 
        /// </summary>
        ConcurrentDictionary<string, object> ResultsCache { get;  }

        /// <summary>
        /// Gets appropriate formatter for raw data results
        /// </summary>
        /// <param name="forcedSeparator">force use this separator instead of the preferred one given in results</param>
        /// <param name="sortResults">sort</param>
        /// <param name="maxResults">max number of results allowed</param>
        /// <param name="convert2Preferred">if true, conversion of results to users preffered units will be done</param>
        /// <param name="addFamilyForCategorical">add measurement family to categorical results</param>
        /// <returns></returns>
        IResultFormatter GetResultFormatter(string forcedSeparator = null, bool sortResults = true, int maxResults = int.MaxValue, bool convert2Preferred = true, bool addFamilyForCategorical = false);

        /// <summary>
        /// Provides usable container for this task
        /// </summary>
        IContainer Container { get; }
    }
}
