namespace Toolbox.General.Tools
{
    /// <summary>
    /// Indicates, what kind of information is passed
    /// </summary>
    public enum LogInfoType
    {
        /// <summary>
        /// Warning, information that could be rather a problem.
        /// However, the performance could continue with next step.
        /// </summary>
        Warning = 0,

        /// <summary>
        /// This is the common information. Generally information with low impact.
        /// </summary>
        Information = 1,

        /// <summary>
        /// The module has not been initialized sufficiently. No linear step can be provided.
        /// The course of the program should terminate
        /// </summary>
        InitError = 2,

        /// <summary>
        /// A critical error has occured. The program could not continue in the step or achieve the target result
        /// </summary>
        Error = 3
    }
}
