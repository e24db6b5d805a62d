/*
 * Bundles the inputs of an extra action into one read-only object: the activating action info, a
 * command number, a payload string, the target structure and a domain task. One constructor takes
 * the session, document, chem list and result provider explicitly. The other starts from a basket
 * and takes the structure and task from it. Consumers read the fields directly or through the
 * IExtraActionParameters properties, which expose the same objects under interface types.
 */
namespace RENDALOR.Toolbox.Server.Declarations
{
    using ChemList;
    using RENDALOR.Toolbox.Interfaces.Chemicals;
    using RENDALOR.Toolbox.Interfaces.Control;
    using RENDALOR.Toolbox.Interfaces.ExtraActions;
    using ResultProviders;
    using global::Toolbox.Docking.Api.Control;
    using global::Toolbox.General.ExtraAction;
    using DomainObjects;

    public class ExtraActionParameters : IExtraActionParameters
    {
        public readonly IDomainTask DomainActionTask;

        public readonly StructureList StructureList;

        public readonly Document Document;

        public readonly System.Guid SessionId;

        public ExtraActionParameters(
            System.Guid sessionId,
            Document document,
            ChemList.StructureList chemList,
            ResultProvider resultProvider,
            IDomainTask actionTask,
            IStructure structure,
            int command,
            string payload,
            ExtraActionInfo activateAction)
        {
            this.Command = command;
            this.Payload = payload;
            this.StructureList = chemList;
            this.Document = document;
            this.SessionId = sessionId;
            this.Structure = structure;
            this.ResultProvider = resultProvider;
            this.DomainActionTask = actionTask;
            this.ActivateAction = activateAction;
        }

        /// <summary>
        /// This constructor leaves StructureList, Document, ResultProvider and SessionId at their
        /// defaults (null, or Guid.Empty for the session), so ChemList is null for objects built
        /// from a basket.
        /// </summary>
        public ExtraActionParameters(
            ExtraActionInfo activateAction,
            int command,
            string payload,
            ITbBasket target)
        {
            this.ActivateAction = activateAction;
            this.Command = command;
            this.Payload = payload;
            // The target must be an IDomainBasket: the 'as' result is used directly below, and any
            // other basket type gives null here.
            var basket = target as IDomainBasket;
            this.Structure = basket.Structure;
            this.DomainActionTask = basket.DomainTask;
        }

        public string Payload
        {
            get;
        }

        /// <summary>
        /// The same object as StructureList, seen through the interface.
        /// </summary>
        public IStructureList ChemList => this.StructureList;

        public IStructure Structure
        {
            get;
        }

        public ResultProvider ResultProvider
        {
            get;
        }

        /// <summary>
        /// The same object as DomainActionTask, seen as an IToolboxTask.
        /// </summary>
        public IToolboxTask ActionTask => this.DomainActionTask;

        public int Command
        {
            get;
        }

        public ExtraActionInfo ActivateAction
        {
            get;
        }
    }
}
