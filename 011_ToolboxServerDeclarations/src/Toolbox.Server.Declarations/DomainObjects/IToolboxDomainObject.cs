namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    using RENDALOR.Toolbox.Interfaces.Chemicals;
    using RENDALOR.Toolbox.Interfaces.Control;
    using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
    using System.Collections.Generic;

    /// <summary>
    /// Basic interface for Toolbox objects designed to work on server side
    /// </summary>
    public interface IToolboxDomainObject : 
        IToolboxObject
    {
        /// <summary>
        /// Tests if the calculator can calculate using just the given structure and no additional information.
        /// </summary>
        /// <param name="struc"></param>
        /// <returns></returns>
        bool CanWorkDirectly(IStructure struc);

        /// <summary>
        /// Creates IStructureSet which can reperesent the structure or IStructure which cannot decompose - it depends on the calculator.
        /// </summary>
        /// <param name="structure"></param>
        /// <returns></returns>
        IStructureSet GetSet(IStructure structure);

        /// <summary>
        /// Used to scheduling calculations as well as spare reading from database. Almost returns one-element list. Returns
        /// empty list only if parameter cannot be worked by calculator (if structure cannot be worked as i toolboxparameter)
        /// </summary>
        /// <param name="structure"></param>
        /// <returns></returns>
        IReadOnlyList<IStructure> EnumerateWorkableStrucs(IStructure structure);

        /// <summary>
        /// used to scheduling calculations. It enumerates structures, that should be calculated, so that this calculator can
        /// calculate. I.e. it is usually called structures that this calculator needs to USE for calculation - the 
        /// calculation itself is executed at different level (one-2one, each to each, etc...)
        /// </summary>
        /// <param name="structure"></param>
        /// <returns></returns>
        IReadOnlyList<IStructure> EnumerateToWorkableStrucs(IStructure structure);
    }

}
