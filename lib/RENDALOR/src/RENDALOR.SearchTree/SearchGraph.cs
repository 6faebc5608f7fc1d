using System.Collections.Generic;

namespace RENDALOR.SearchTree
{
    /// <summary>
    /// A search: a graph of queries combined by logical nodes; <see cref="Scheme"/> is the node whose result is the search's.
    /// </summary>
    public class SearchGraph
    {
        public SearchNode Scheme { get; set; }

        /// <summary>
        /// Makes the search the chemicals found by both queries; by the one alone whose query the other lacks.
        /// </summary>
        public void ConstructScheme(QueryNode left, QueryNode right)
        {
            if (right?.Query == null || left?.Query == null)
            {
                Scheme = right?.Query == null ? left : right;
                return;
            }

            var and = new AndNode();
            left.AddChildren(and);
            right.AddChildren(and);
            Scheme = and;
        }
    }

    /// <summary>
    /// A node of a search graph; its result is computed from the results of its parents.
    /// </summary>
    public abstract class SearchNode
    {
        public List<SearchNode> Parents { get; set; } = new List<SearchNode>();

        public List<SearchNode> Children { get; set; } = new List<SearchNode>();

        /// <summary>
        /// Makes <paramref name="child"/> take this node's result as an input.
        /// </summary>
        public void AddChildren(SearchNode child)
        {
            Children.Add(child);
            child.Parents.Add(this);
        }
    }

    /// <summary>
    /// A node that runs one query (a substance query, a data query, ...).
    /// </summary>
    public class QueryNode : SearchNode
    {
        public QueryNode()
        {
        }

        public QueryNode(object query)
        {
            Query = query;
        }

        public object Query { get; set; }
    }

    /// <summary>
    /// The chemicals found by all of its parents.
    /// </summary>
    public class AndNode : SearchNode
    {
    }
}
