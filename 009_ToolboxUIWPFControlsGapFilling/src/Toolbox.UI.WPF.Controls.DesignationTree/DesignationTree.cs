using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.Client.Declarations;

namespace Toolbox.UI.WPF.Controls.DesignationTree
{
    /// <summary>
    /// A tree of the rows (result producers) of a chemical list, to choose an endpoint from.
    /// </summary>
    public class DesignationTree<T> where T : DesignationTreeNode
    {
        public DesignationTreeNode Root { get; } = new DesignationTreeNode(null);

        /// <summary>
        /// Builds the tree from the rows of <paramref name="list"/>: with <paramref name="includeInList"/> only the rows for
        /// which chemicals of the list have data; with <paramref name="includeNested"/> the rows of nested lists too.
        /// </summary>
        public void BuildFromChemicalProducers(IChemicalList list, bool includeInList, bool includeNested)
        {
            Root.Children.Clear();
            var lists = includeNested ? new[] { list }.Concat(list.ChildLists ?? Enumerable.Empty<IChemicalList>()) : new[] { list };
            var seen = new HashSet<IResultProducer>();
            foreach (var producer in lists.SelectMany(l => l.RootProducers ?? Enumerable.Empty<IResultProducer>()))
            {
                var node = Build(producer, list, includeInList, seen);
                if (node != null)
                {
                    Root.Children.Add(node);
                }
            }
        }

        private DesignationTreeNode Build(IResultProducer producer, IChemicalList list, bool includeInList, ISet<IResultProducer> seen)
        {
            if (!seen.Add(producer))
            {
                return null;
            }

            var children = (producer.ChildNodes ?? Array.Empty<IResultProducer>()).Select(c => Build(c, list, includeInList, seen)).Where(c => c != null).ToList();
            var count = producer.GetNodeStatistic(list)?.ChemicalsWithValue ?? 0;
            if (includeInList && count == 0 && children.Count == 0)
            {
                return null;
            }

            var node = typeof(T) == typeof(DesignationTreeStatisticsNode) ? new DesignationTreeStatisticsNode(producer, count) : new DesignationTreeNode(producer);
            foreach (var child in children)
            {
                node.Children.Add(child);
            }

            return node;
        }
    }
}
