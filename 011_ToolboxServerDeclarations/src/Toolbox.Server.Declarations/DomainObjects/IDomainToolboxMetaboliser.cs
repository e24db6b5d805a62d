/*
 * Joins the server-side domain object contract with the metaboliser contract. It adds one step
 * that builds an IMetabolismResult from a work basket; all other members come from the two
 * inherited interfaces.
 */
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism;
using RENDALOR.Toolbox.Server.Declarations.Results.Profiling;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    using global::Toolbox.Docking.Api;
    using global::Toolbox.General;
    using global::Toolbox.General.EndpointTree;
    using global::Toolbox.General.Metadata;
    using global::Toolbox.General.Substance;
    using global::Toolbox.General.Substance.QA;


    using global::Toolbox.General.ExtraAction;
    using global::Toolbox.General.Helper;

    public interface IDomainToolboxMetaboliser : IToolboxDomainObject, IToolboxMetaboliser
    {
        IMetabolismResult PrepareMetabolismResultsForSubstance(IWorkBasket target);

        
    }    
}
