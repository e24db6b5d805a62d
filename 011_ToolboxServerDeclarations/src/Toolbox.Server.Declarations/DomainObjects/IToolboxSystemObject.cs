namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    using RENDALOR.Toolbox.Interfaces.ToolboxObjects;

    using global::Toolbox.General.ExtraAction;

    using RENDALOR.Toolbox.Server.Declarations.Results.Changes;

    /// <summary>
    /// SIGNIFICANTLY changed 31.1.2017. Added IExtraActionProvider interface, which is a bit "spaghetti"-like, because it does not belong
    /// to "SystemObjects", but KEPT IT BECAUSE THERE IS ALREADY LARGE PROBLEM WITH multiple-inheritance of Toolbox objects (IToolboxMetaboliser, IToolboxCalculator) which will probably need to be solved anyway in the
    /// near future
    /// </summary>
    public interface IToolboxSystemObject : IToolboxGhostObject, IExtraActionProvider
    {       

        /// <summary>
        /// Runs an extra action at the system level. ActionChanges is the same type IToolboxAction
        /// passes to its undo and redo, so changes made here can be carried into those steps.
        /// </summary>
        ExtraActionResult ExecuteSystemExtraAction(ExtraActionParameters parameters, ActionChanges changes);

        /// <summary>
        /// True if the extra actions should be saveable,
        /// this is type-level property, never changes for instance independently
        /// </summary>
        bool PersistExtraActions { get; } 
    }
}
