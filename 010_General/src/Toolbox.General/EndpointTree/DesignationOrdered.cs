/*
 * Endpoint designation whose description also keeps a caption order. It is exposed as a plain
 * IDescription, so it compares against any other IDesignation implementation. Equality checks only
 * the path and the description.
 */
using Toolbox.General.Metadata;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Toolbox.General.EndpointTree
{
    [DataContract]
    public class DesignationOrdered : IDesignation, IEquatable<IDesignation>
    {
        [DataMember]
        readonly RigidPath _rigidPathObject;

        [DataMember]
        public readonly DescriptionOrdered DescriptionOrdered;
        #region Constructors

        /// <summary>
        /// Builds new path and ordered-description objects from the inputs, handing captionOrder to
        /// DescriptionOrdered together with the description.
        /// </summary>
        public DesignationOrdered(IEnumerable<string> rigidPath, IDescription desc, IReadOnlyCollection<string> captionOrder)
        {
            _rigidPathObject = new RigidPath(rigidPath);
            DescriptionOrdered = new DescriptionOrdered(desc, captionOrder);
        }

        /// <summary>
        /// Rebuilds both parts from other's path, description and caption order. A null other
        /// throws.
        /// </summary>
        public DesignationOrdered(DesignationOrdered other)
        {
            _rigidPathObject = new RigidPath(other.RigidPath);
            DescriptionOrdered = new DescriptionOrdered(other.Description, other.DescriptionOrdered.OrderedCaptions);
        }

        public DesignationOrdered(RigidPath rigidPath, DescriptionOrdered descOrdered)
        {
            _rigidPathObject = rigidPath;
            DescriptionOrdered = descOrdered;
        }
        #endregion Constructors

        public RigidPath RigidPathObject => _rigidPathObject;

        #region IDesignation
        public IRigidPath RigidPath => _rigidPathObject;
        public IDescription Description => DescriptionOrdered;

        public bool Equals(IDesignation other)
        {
            return other != null && RigidPath.Equals(other.RigidPath) && other.Description.Equals(Description);
        }

        #endregion IDesignation

        /// <summary>
        /// Joins the path and description text with a backslash. A null part contributes an empty
        /// string: path text "A" with no description gives "A\".
        /// </summary>
        public override string ToString()
        {
            return _rigidPathObject?.ToString() + "\\" + DescriptionOrdered?.ToString();
        }


    }





}
