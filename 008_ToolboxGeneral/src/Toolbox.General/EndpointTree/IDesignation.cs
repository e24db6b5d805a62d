/*
 * Declares an equatable designation that pairs a rigid path with a description.
 */
using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree
{
    public interface IDesignation : global::System.IEquatable<IDesignation>
    {
        IRigidPath RigidPath { get; }
        IDescription Description { get; }
    }
}
