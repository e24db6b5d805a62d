/*
 * Pairs a fixed node path (RigidPath) with a metadata Description to identify a data position, and
 * tests containment and equality between positions. Every constructor builds new RigidPath and
 * Description objects from its inputs rather than storing the arguments, and the interface
 * properties expose the two serialized readonly fields.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;
using Toolbox.General.MetaDataLibrary;
using System.Runtime.Serialization;

namespace Toolbox.General.EndpointTree
{
    [DataContract]
    public class Designation : IDesignation
    {
        public IRigidPath RigidPath { get { return RigidPathObject; } }
        public IDescription Description { get { return DescriptionObject; } }

        [DataMember]
        public readonly Description DescriptionObject;

        [DataMember]
        public readonly RigidPath RigidPathObject;

        /// <summary>
        /// String.Split on an empty string returns one empty element, so this path has Count 1, not
        /// 0.
        /// </summary>
        public Designation()
        {
            RigidPathObject = new RigidPath("");
            DescriptionObject = new Description();
        }

        public Designation(IEnumerable<string> rigidPath, IDescription desc)
        {
            RigidPathObject = new RigidPath(rigidPath);
            DescriptionObject = new Description(desc);
        }

        public Designation(IDesignation sourcePosition)
        {
            if(sourcePosition == null) throw new NullReferenceException();

            RigidPathObject = new RigidPath(sourcePosition.RigidPath);
            DescriptionObject = new Description(sourcePosition.Description);
        }

        /// <summary>
        /// The path is split on '#' and each piece unified, and every dictionary pair becomes one
        /// string metadata entry.
        /// </summary>
        public Designation(string path, Dictionary<string,string> stringMetadata)
        {
            RigidPathObject = new RigidPath(path);

            var description = new Description();

            foreach (var keyValuePair in stringMetadata)
            {
                description.AddStringMetaData(keyValuePair.Key, keyValuePair.Value);
            }

            DescriptionObject = description;
        }

        /// <summary>
        /// Asymmetric: the paths must match node for node, ignoring case, while only the other
        /// position's Description.Contains has to accept this description.
        /// </summary>
        public bool IsContainedIn(IDesignation otherPos)
        {
            return RigidPath.Equals(otherPos.RigidPath) && otherPos.Description.Contains(Description);
        }

        public bool Equals(IDesignation other)
        {
            return other != null && RigidPath.Equals(other.RigidPath) && other.Description.Equals(Description);
        }

        public override string ToString()
        {
            return DesignationHelper.ToREF17(this);
        }
    }

}
