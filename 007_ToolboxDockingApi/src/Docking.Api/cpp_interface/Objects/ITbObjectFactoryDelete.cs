namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Used to delete tunable instance of calculator.
    /// </summary>
    public interface ITbObjectFactoryDelete : ITbObjectFactory
    {
        /// <summary>
        /// Returns whether the tunable instance was deleted.
        /// </summary>
        bool Delete();
    }
}
