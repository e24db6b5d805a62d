namespace Toolbox.General.Objects
{
    /// <summary>
    /// Interface defining information dedicated to concrete instance of a metabolism.
    /// </summary>
    public interface IMetabolismToolboxObjectInfo:IToolboxObjectInfo
    {
        /// <summary>
        /// The flag show whether the metabolism is a precondition, or is just informational.
        /// </summary>
        bool IsObserved { get; }
        
        /// <summary>
        /// The name of the product which is subject to metaboloism. Example - in rat only.
        /// </summary>
        string ProductName { get; }
    }
}
