namespace Toolbox.General.Reporting
{
    /// <summary>
    /// Interface designed to hold state information for a particular prediction generated within the toolbox ecosystem
    /// </summary>
    public interface IEditableInformationItem:IInformationItem
    {
        /// <summary>
        /// Predefined extra action browser flag. This flag, if Exists, overrides the default browser flags.
        /// </summary>
        string Editor { get; }
    }
}
