/*
 * Designation variant whose description is a DescriptionOrdered built with a caption order;
 * equality compares path and description as the unordered form does, and ToString joins the
 * '#'-delimited path and the description with a backslash.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.Metadata;
using System.Runtime.Serialization;

namespace Toolbox.General.EndpointTree
{
    [DataContract]
    public class DesignationOrdered : IDesignation
    {
        public IRigidPath RigidPath { get { return _rigidPathObject; } }
        public IDescription Description { get { return DescriptionOrdered; } }

        [DataMember]
        private readonly RigidPath _rigidPathObject;

        [DataMember]
        public readonly DescriptionOrdered DescriptionOrdered;

        public bool Equals(IDesignation other)
        {
            return other != null && RigidPath.Equals(other.RigidPath) && other.Description.Equals(Description);
        }

        public DesignationOrdered(IEnumerable<string> rigidPath, IDescription desc, IReadOnlyCollection<string> captionOrder)
        {
            _rigidPathObject = new RigidPath(rigidPath);
            DescriptionOrdered = new DescriptionOrdered(desc, captionOrder);
        }

        /// <summary>
        /// Copies path and description into new objects and reuses the source's OrderedCaptions, so
        /// the copy keeps the same caption order.
        /// </summary>
        public DesignationOrdered(DesignationOrdered other)
        {
            _rigidPathObject = new RigidPath(other.RigidPath);
            DescriptionOrdered = new DescriptionOrdered(other.Description, other.DescriptionOrdered.OrderedCaptions);
        }

        public override string ToString()
        {
            return _rigidPathObject + "\\" + DescriptionOrdered;
        }

    }
}
