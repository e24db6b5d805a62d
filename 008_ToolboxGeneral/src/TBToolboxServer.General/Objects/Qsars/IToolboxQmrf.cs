using System;


namespace Toolbox.General.Objects.Qsars
{
    /// <summary>
    /// Legacy interface that represents QMRF information for a model
    /// </summary>
    public interface IToolboxQmrf
    {
        /// <summary>
        /// Actually the name of the model
        /// </summary>
        string Caption { get; }

        
        /// <summary>
        /// The version of the QMRF, cannot be older than 2015.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Web URL to the full model documentation
        /// </summary>
        string ContentLocation { get; }
    }
}
