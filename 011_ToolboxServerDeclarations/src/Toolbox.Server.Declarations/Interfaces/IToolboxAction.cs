/*
 * Lets an action run synchronously or asynchronously and point to a parent action. It also
 * reverses or reapplies its ActionChanges against a given domain task, with a flag for the basic
 * undo or redo step.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Interfaces
{
    using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
    using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
    using RENDALOR.Toolbox.Server.Declarations.Results.Changes;

    /// <summary>
    /// Server-based action that can be executed, undone and redone.
    /// </summary>
    public interface IToolboxAction : IServerActionInfo
    {
        IToolboxAction ParentAction { get; }

        void ExecuteAsync();

        void Execute();

        bool UseData { get; }

        void UnDo_Changes(IDomainTask unDoTask, ActionChanges changes, bool performBasicUnDo);

        void ReDo_Changes(IDomainTask unDoTask, ActionChanges changes, bool performBasicReDo);
    }
}
