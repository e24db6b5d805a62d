using System.Collections.Generic;
using System.Linq;
using Toolbox.General.ExtraAction;
using Toolbox.General.Objects;
using Toolbox.General.Plugin;

namespace Toolbox.General.EndpointTree
{
    /// <summary>
    /// Interface implemented by all nodes in <see cref="EndpointTreeNodeDirectory"/>.
    /// </summary>
    public interface ITreeNode
    {
        /// <summary>
        /// Node Id
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Parent Id
        /// </summary>
        int ParentId { get; }

        /// <summary>
        /// Name of the node
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Path to the node as a list of names 
        /// </summary>
        IReadOnlyList<string> PathCaptions { get; }

        /// <summary>
        /// Iterates of <see cref="ToolboxObstInfo"/> participating in the calculations regarding the endpoint
        /// </summary>
        IEnumerable<IToolboxObjectInfo> DependOnObjects { get; }

        /// <summary>
        /// List of all child nodes
        /// </summary>
        IReadOnlyList<ITreeNode> ChildTreeNodes { get; }
    }

    /// <summary>
    /// Interface providing extra information about extra action from the <see cref="ITreeNode"/> context
    /// </summary>
    public interface ITreeNodeExtraActionInfo
    {
        /// <summary>
        /// Creates <see cref="ExtraActionInfo"/> instance from the calling object.
        /// </summary>
        ExtraActionInfo ToExtraActionInfo();

        /// <summary>
        /// <see cref="ToolboxPluginBindingTarget"/> of the action
        /// </summary>
        ToolboxPluginBindingTarget Target { get; }

        /// <summary>
        /// Guid of the related chemical, item or instance of a <see cref="IToolboxObjectInfo"/> object.
        /// </summary>
        global::System.Guid TargetObject { get; }

        /// <summary>
        /// Flag designed the without queue for executing action is queue is not enabled by the objects involved.
        /// </summary>
        bool OnlySingleUser { get; }

        /// <summary>
        /// <see cref="ClientModule"/> targeted by the action.
        /// </summary>
        string ClientModule { get; }

        /// <summary>
        /// Caption text to be displayed.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Action Guid for internal identification's.
        /// </summary>
        global::System.Guid ActionId { get; }

        /// <summary>
        /// A flag designed to show this action is part of system default offer of actions.
        /// </summary>
        bool SystemAction { get; }

        /// <summary>
        /// A flag designed to show this action should be applied to all child nodes in recursive manner
        /// </summary>
        bool ApplyOnChildNodes { get; }
 
        /// <summary>
        /// A parameter that passes custom data from the definition of extra action to it's execution module.
        /// </summary>
        string ActionQualifier { get; }
    }
}
