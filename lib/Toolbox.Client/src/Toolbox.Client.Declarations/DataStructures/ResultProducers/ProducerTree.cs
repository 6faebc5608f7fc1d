/*
 * Builds the data matrix rows as a tree from caption paths, merging paths that share a prefix, and
 * finds a row again by its path. The constructor walks each path caption by caption, reusing the
 * sibling with that caption or creating a new row. Only roots are added here, since each row's
 * constructor adds it to its parent's children.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using Toolbox.Client.Declarations.Remote;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers
{
    /// <summary>
    /// The rows of the data matrix: the endpoint tree of the session's data, built from its paths.
    /// </summary>
    public class ProducerTree
    {
        private readonly List<ResultProducer> _rootProducers = new List<ResultProducer>();

        public ProducerTree(ISessionApi sessionApi, IEnumerable<IReadOnlyList<string>> paths)
        {
            // Ids rise by one per new row in order of first appearance: paths [A,B] and [A,C] give
            // A=1, B=2, C=3, with the second A reused.
            int nextId = 1;
            foreach (var path in paths)
            {
                ResultProducer parent = null;
                foreach (var caption in path)
                {
                    var siblings = parent == null ? _rootProducers : parent.ChildNodes.Cast<ResultProducer>();
                    // The first sibling with an equal caption is taken, so a path given twice
                    // creates no rows.
                    var node = siblings.FirstOrDefault(n => n.Caption == caption);
                    if (node == null)
                    {
                        node = new Data.ResultProducerRigidPathData(sessionApi, nextId++, parent, caption);
                        // Non-root rows are already in their parent's ChildNodes through the
                        // ResultProducer constructor.
                        if (parent == null)
                        {
                            _rootProducers.Add(node);
                        }
                    }
                    parent = node;
                }
            }
        }

        public IReadOnlyList<IResultProducer> RootProducers => _rootProducers;

        /// <summary>
        /// The row at <paramref name="path"/>, or null.
        /// </summary>
        public IResultProducer Find(IEnumerable<string> path)
        {
            // An empty path never enters the loop and returns null.
            IResultProducer node = null;
            var nodes = RootProducers;
            foreach (var caption in path)
            {
                node = nodes.FirstOrDefault(n => n.Caption == caption);
                if (node == null)
                {
                    // The walk stops at the first caption with no match at its level.
                    return null;
                }

                nodes = node.ChildNodes;
            }
            return node;
        }
    }
}
