using RENDALOR.Tools;
using System;

namespace Toolbox.General.System
{
    /// <summary>
    /// Provides the information about the module that provides the option for the <see cref="IRendalorTool"/> tool'
    /// </summary>
    public interface IToolboxModuleAbout
    {
        /// <summary>
        /// Gets module donator - has financed the concrete module
        /// </summary>
        string Donator { get; }

        /// <summary>
        /// Gets module description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets module author
        /// </summary>
        string Author { get; }

        /// <summary>
        /// Gets version of the module
        /// </summary>
        string Version { get; }
    }
}
