namespace Toolbox.General.ExtraAction
{
    /// <summary>
    /// Result of execution of an extra action, as the plug-in API gives it (see <see cref="Toolbox.Docking.Api.ExtraActions.TbExtraActionResult"/>).
    /// </summary>
    public interface ITbExtraActionResult
    {
        /// <summary>
        /// An human readable explainer.
        /// </summary>
        string Explainer { get; }

        /// <summary>
        /// C# bool in numeric coding.
        /// </summary>
        int Result { get; }

        /// <summary>
        /// A payload of string type.
        /// </summary>
        string Payload { get; }
    }

    /// <summary>
    /// Result of execution of an extra action inside the toolbox.
    /// </summary>
    public interface IToolboxExtraActionResult : ITbExtraActionResult
    {
    }
}
