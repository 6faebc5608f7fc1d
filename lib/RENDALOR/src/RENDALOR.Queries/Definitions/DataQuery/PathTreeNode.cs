using System;
using System.Collections.Generic;

namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>Node of the endpoint tree.</summary>
    public abstract class PathTreeNode : ICloneable
    {
        protected PathTreeNode(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public List<PathTreeNode> Children { get; set; } = new List<PathTreeNode>();

        public void AddChild(PathTreeNode child)
        {
            Children.Add(child);
        }

        /// <summary>A node of the same kind and name, without children.</summary>
        public object Clone()
        {
            var clone = (PathTreeNode)MemberwiseClone();
            clone.Children = new List<PathTreeNode>();
            return clone;
        }
    }

    /// <summary>Folder of the endpoint tree (a step of the rigid path).</summary>
    public class EndpointPathTreeNode : PathTreeNode
    {
        public EndpointPathTreeNode(string name) : base(name)
        {
        }
    }

    /// <summary>Endpoint.</summary>
    public class EndpointTreeNode : PathTreeNode
    {
        public EndpointTreeNode(string name) : base(name)
        {
        }
    }

    /// <summary>Database holding data of its parent endpoint.</summary>
    public class DatabaseTreeNode : PathTreeNode
    {
        public DatabaseTreeNode(string name) : base(name)
        {
        }
    }
}
