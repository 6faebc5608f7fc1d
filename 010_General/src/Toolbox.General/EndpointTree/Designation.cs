/*
 * Identifies an endpoint by pairing a rigid path with a description, exposed through IDesignation
 * as IRigidPath and IDescription. The constructors build the pair from raw path segments, from
 * another designation, from string metadata or from ready-made objects. Equality requires equal
 * paths and equal descriptions. Containment also requires equal paths, but only asks that the
 * other description contain this one. Text output is delegated to DesignationHelper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;

namespace Toolbox.General.EndpointTree
{
    [DataContract]
    public class Designation : IDesignation, IEquatable<IDesignation>
    {
        #region Constructors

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

        /// <summary>
        /// Stores the given objects as they are instead of building new ones, so later changes to
        /// them show through this designation.
        /// </summary>
        public Designation(Description desc, RigidPath rigidPath)
        {
            DescriptionObject = desc;
            RigidPathObject = rigidPath;
        }

        public Designation(IDesignation sourcePosition)
        {
            // A null source is rejected with an explicit NullReferenceException.
            if (sourcePosition == null)
            {
                throw new NullReferenceException();
            }

            RigidPathObject = new RigidPath(sourcePosition.RigidPath);
            DescriptionObject = new Description(sourcePosition.Description);
        }

        public Designation(string path, Dictionary<string, string> stringMetadata)
        {
            RigidPathObject = new RigidPath(path);

            var desc = new Description();
            // Each dictionary entry becomes one string metadata item. A null dictionary throws
            // here as soon as the loop starts.
            foreach (var kvp in stringMetadata)
            {
                desc.AddStringMetaData(kvp.Key, kvp.Value);
            }
            DescriptionObject = desc;
        }

        #endregion Constructors

        #region Fields

        [DataMember]
        public readonly Description DescriptionObject;

        [DataMember]
        public readonly RigidPath RigidPathObject;

        #endregion Fields

        #region Properties
        public IRigidPath RigidPath => RigidPathObject;

        public IDescription Description => DescriptionObject;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Unlike Equals, the descriptions need not match: the other designation's description only
        /// has to contain this one, while the paths must still be equal.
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

        #endregion Methods

    }
}
