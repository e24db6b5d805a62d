using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects
{
    /// <summary>
    /// Interface object for the results bucket
    /// or any other results emitted within the Toolbox. Buckets are containers
    /// core structures support operations as Sum, GetChemicals(IEnumerable<IChem>), etc...
    /// </summary>
    public interface IBasicBucket
    {
        /// <summary>
        /// Gets the identifier of the producer of these chemicals
        /// i.e. ResultProvider/EndpointResults
        /// </summary>
        /// <value>
        /// The producer identifier.
        /// </value>
        Guid ProducerId { get; }
        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();
        /// <summary>
        /// Gets or sets the list of plugin keys requested sources
        /// </summary>
        /// <value>
        /// The added in list.
        /// </value>
        StructureList AddedInList { get; set; }
        /// <summary>
        /// Gets the count of added vertices.
        /// </summary>
        int ChemCount { get; }
        /// <summary>
        /// Gets the count of added edges.
        /// </summary>
        int DataCount { get; }
        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets the chemicals.
        /// </summary>
        /// <param name="container">The container receiving the chemicals.</param>
        void GetChemicalsWithData(ICollection<IStructure> container);
    }
}
