namespace RENDALOR.Toolbox.Server.Declarations
{
    using global::Toolbox.General.Data;
    using global::Toolbox.General.EndpointTree;
    using global::Toolbox.General.Metadata;

    using System;
    using RENDALOR.Toolbox.Interfaces.ToolboxObjects;

    /// <summary>
    /// This interface localize operation over internal structure of description
    /// </summary>
    public interface IToolboxDescriptionEditable : 
        IPositionalData, 
        IDesignation, 
        IEquatable<IDesignation>,
        IComparable
    {       
        /// <summary>
        /// Updated data to match the given description - performs datapoint positioning.
        /// </summary>
        /// <param name="description"></param>
        /// <exception cref="System.ArgumentException">thrown if the descriptions target is equal or greater then dadapoints target.</exception>
        void ReplaceDescription(IDescription description);
    }
}
