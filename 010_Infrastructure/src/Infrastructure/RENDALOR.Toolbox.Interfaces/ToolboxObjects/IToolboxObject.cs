/*
 * Base contract for toolbox objects: an id, about info, capabilities, a results explainer string
 * and an initialization step.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.Declarations;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface IToolboxObject : IToolboxObjectId
    {
        ITbObjectAbout AboutInfo { get; }
        IToolboxObjectCapabilities Capabilities { get; }
        string ResultsExplainer { get; }
        /// <summary>
        /// Initialize reports problems by adding them to the caller's error log list, and returns a
        /// bool.
        /// </summary>
        bool Initialize(IList<string> errorLog, IInitTask initTask);
    }
}
