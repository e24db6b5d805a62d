namespace Toolbox.General.Metadata
{
    /// <summary>
    /// Interface containing a simple property <see cref="Name"/>
    /// </summary>
    public interface INamedField
    {
        /// <summary>
        /// Name of the object
        /// </summary>
        string Name { get; }
    }
}
