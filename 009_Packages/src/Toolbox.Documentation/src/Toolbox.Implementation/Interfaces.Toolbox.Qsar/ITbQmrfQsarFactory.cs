using Toolbox.General.Objects.Qsars;

namespace RENDALOR.Toolbox.Qsars
{
    /// <summary>
    /// QMRF factory that supports exposure of QMRF instances.
    /// </summary>
    public interface ITbQmrfQsarFactory
    {
        /// <summary>
        /// Gets the qmrf.
        /// </summary>
        IToolboxQmrf Qmrf { get; }
    }
}
