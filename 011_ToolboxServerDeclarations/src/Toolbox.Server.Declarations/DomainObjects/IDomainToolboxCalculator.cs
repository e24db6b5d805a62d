using System.Collections.Generic;
using Toolbox.Docking.Api;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    /// <summary>
    /// Server calculator definition.
    /// </summary>
    public interface IDomainToolboxCalculator : 
        IToolboxDomainObject, 
        IToolboxCalculator
    {
        /// <summary>
        /// flag informing about whether one of the inputs for this specific calculator is the current target substance
        /// </summary>
        bool IsTargetCalculator { get; }

        /// <summary>
        /// Quickly evaluates one side - 
        /// </summary>
        /// <param name="task">the task which controls the whole process - certainly not null</param>
        /// <param name="list"></param>
        /// <returns></returns>
        IScalarData[,] EachToEach(IReadOnlyList<IStructure> list, IToolboxTask task);

        /// <summary>
        /// Single-row form of EachToEach. It pairs oneStructure with the list entries and returns a
        /// one-dimensional array, not a matrix. Like EachToEach, it takes the controlling task as
        /// its last argument.
        /// </summary>
        IScalarData[] OneToEach(IStructure oneStructure, IReadOnlyList<IStructure> list, IToolboxTask task);
    }
}
