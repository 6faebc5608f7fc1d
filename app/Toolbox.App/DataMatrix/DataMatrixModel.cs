using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Modules.DataMatrix;

namespace Toolbox.App.DataMatrix
{
    /// <summary>
    /// A row of the data matrix: a node of the endpoint tree, at its depth in the tree.
    /// </summary>
    public class DataMatrixRow
    {
        public DataMatrixRow(IResultProducer producer, int depth, bool isCollapsed)
        {
            Producer = producer;
            Depth = depth;
            IsCollapsed = isCollapsed;
        }

        public IResultProducer Producer { get; }

        public int Depth { get; }

        public bool IsCollapsed { get; }
    }

    /// <summary>
    /// A comment row that the user added to a list: a row under "Comment" with the name the user gave it; no part writes a
    /// comment's text, so its cells are empty.
    /// </summary>
    public class CommentRow : IResultProducer
    {
        public CommentRow(IResultProducer comment, string name)
        {
            Parent = comment;
            Caption = name;
            FullPath = comment.FullPath.Append(name).ToList();
        }

        /// <summary>
        /// Gets the id of the row "Comment": the session knows a comment row by that row and its name.
        /// </summary>
        public int Id => Parent.Id;

        public int ParentId => Parent.Id;

        public IResultProducer Parent { get; }

        public string Caption { get; }

        public IReadOnlyList<string> FullPath { get; }

        public IReadOnlyList<string> PathCaptions => FullPath;

        public IReadOnlyList<IResultProducer> ChildNodes => Array.Empty<IResultProducer>();

        public IReadOnlyList<ITreeNode> ChildTreeNodes => Array.Empty<ITreeNode>();

        public IEnumerable<IToolboxObjectInfo> DependOnObjects => Enumerable.Empty<IToolboxObjectInfo>();

        public List<string> RelevantDataSources { get; set; }

        public ResultFilterType ResultsFilter => ResultFilterType.Off;

        public IEnumerable<ToolboxResult> GetResults(IChemical chemical, bool aggregatedData = false) => Enumerable.Empty<ToolboxResult>();

        public NodeStatistic GetNodeStatistic(IChemicalList list) => new NodeStatistic(0);
    }

    /// <summary>
    /// What the data matrix shows of a list: its chemicals as columns (those locked at the beginning first), the rows of
    /// the chemicals' CAS numbers and names, and the rows of the endpoint tree that are neither hidden nor under a collapsed
    /// row (the list's comment rows under "Comment"), each cell's text read through the client.
    /// </summary>
    public class DataMatrixModel : DataMatrixSource, IDataMatrixSource
    {
        private readonly HashSet<IResultProducer> collapsed = new HashSet<IResultProducer>();
        private readonly List<IChemical> locked = new List<IChemical>();
        private readonly List<IResultProducer> identity;

        public DataMatrixModel(IChemicalList list)
        {
            List = list;
            this.identity = new[] { list.CasProducer, list.ChemicalNameProducer }.Where(p => p != null).ToList();
        }

        public IChemicalList List { get; }

        /// <summary>
        /// Gets or sets the cell selected in the view.
        /// </summary>
        public DataMatrixCell SelectedCell { get; set; }

        public bool HasBeenFilteredBySUI { get; set; }

        /// <summary>
        /// The rows, the columns or the selection changed: the view shows the matrix anew.
        /// </summary>
        public event EventHandler Changed;

        public IReadOnlyList<IChemical> Chemicals
        {
            get
            {
                var chemicals = Enumerable.Range(0, List.Count).Select(List.Chemical).ToList();
                return this.locked.Where(chemicals.Contains).Concat(chemicals.Where(c => !this.locked.Contains(c))).ToList();
            }
        }

        public IReadOnlyList<DataMatrixRow> Rows
        {
            get
            {
                var rows = this.identity.Select(p => new DataMatrixRow(p, 0, false)).ToList();
                AddRows(List.RootProducers, 0, rows);
                return rows;
            }
        }

        private void AddRows(IEnumerable<IResultProducer> producers, int depth, List<DataMatrixRow> rows)
        {
            foreach (var producer in producers.Where(p => !List.HiddenNodes.Contains(p)))
            {
                bool isCollapsed = this.collapsed.Contains(producer);
                rows.Add(new DataMatrixRow(producer, depth, isCollapsed));
                if (!isCollapsed)
                {
                    AddRows(producer.ChildNodes.Concat(CommentRows(producer)), depth + 1, rows);
                }
            }
        }

        /// <summary>
        /// The list's comment rows when the row is "Comment".
        /// </summary>
        private IEnumerable<IResultProducer> CommentRows(IResultProducer producer)
        {
            return producer.Caption == "Comment" && List is ChemicalList list
                ? list.CommentRows.Select(name => new CommentRow(producer, name))
                : Enumerable.Empty<IResultProducer>();
        }

        /// <summary>
        /// The text of the chemical's data in the row.
        /// </summary>
        public string Text(IResultProducer producer, IChemical chemical) => List.GetTextResult(producer, chemical);

        /// <summary>
        /// The cell of the row (null for the depiction row) and the chemical (null for the row's header).
        /// </summary>
        public DataMatrixCell Cell(IResultProducer producer, IChemical chemical, IReadOnlyList<IResultProducer> selectedProducers)
        {
            return new DataMatrixCell(false, List.Document, List, producer, chemical, selectedProducers);
        }

        /// <summary>
        /// The cell of the chemical's depiction: its row is the list's SMILES, which the cell's Copy gives.
        /// </summary>
        public DataMatrixCell DepictionCell(IChemical chemical)
        {
            return new DataMatrixCell(false, List.Document, List, List.SmilesProducer, chemical, new IResultProducer[0]);
        }

        public void ToggleCollapsed(IResultProducer producer)
        {
            if (!this.collapsed.Remove(producer))
            {
                this.collapsed.Add(producer);
            }

            Invalidate();
        }

        #region IDataMatrixSource Members

        public DataMatrixCell GetSelectedCell() => SelectedCell;

        public void CollapseAll(HashSet<IResultProducer> except = null)
        {
            this.collapsed.UnionWith(Descendants(List.RootProducers).Where(p => p.ChildNodes.Count > 0 && except?.Contains(p) != true));
            Invalidate();
        }

        public void ExpandAll(HashSet<IResultProducer> except = null)
        {
            this.collapsed.RemoveWhere(p => except?.Contains(p) != true);
            Invalidate();
        }

        public void ExpandAllDescendants(int producerId)
        {
            this.collapsed.ExceptWith(Descendants(new[] { Find(producerId) }.Where(p => p != null)));
            Invalidate();
        }

        public void CollapseAllDescendants(int producerId)
        {
            this.collapsed.UnionWith(Descendants(new[] { Find(producerId) }.Where(p => p != null)).Where(p => p.ChildNodes.Count > 0));
            Invalidate();
        }

        public void HideProducer(int producerId)
        {
            var producer = Find(producerId);
            if (producer != null)
            {
                List.HiddenNodes.Add(producer);
            }

            Invalidate();
        }

        /// <summary>
        /// Hides the rows where no chemical of the list has data; true when it hid one.
        /// </summary>
        public bool FilterEmptyRows()
        {
            var empty = Rows.Select(r => r.Producer).Where(p => p.GetNodeStatistic(List).ChemicalsWithValue == 0).ToList();
            List.HiddenNodes.UnionWith(empty);
            Invalidate();
            return empty.Count > 0;
        }

        public void ShowAllRows()
        {
            List.HiddenNodes.Clear();
            Invalidate();
        }

        /// <summary>
        /// Shows the row of the path (its captions joined by '#') and selects it; false when the tree has no such row.
        /// </summary>
        public bool OpenPath(string path)
        {
            var producer = List.FindResultProducer(path.Split('#'));
            if (producer == null)
            {
                return false;
            }

            Reveal(producer);
            SelectedCell = Cell(producer, null, new[] { producer });
            Invalidate();
            return true;
        }

        /// <summary>
        /// Shows and selects the chemical's cell in the row.
        /// </summary>
        public void Follow(int producerId, Guid chemId)
        {
            var producer = Find(producerId);
            var chemical = Chemicals.FirstOrDefault(c => c.Id == chemId);
            if (producer == null || chemical == null)
            {
                return;
            }

            Reveal(producer);
            SelectedCell = Cell(producer, chemical, new[] { producer });
            Invalidate();
        }

        public void Invalidate() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// The rows shown.
        /// </summary>
        public ICollection<IResultProducer> GetFilteredProducers() => Rows.Select(r => r.Producer).ToList();

        public Task LockChemicalAsync(IChemical chem)
        {
            LockFromBeginning(chem);
            return Task.CompletedTask;
        }

        public void LockFromBeginning(IChemical chem)
        {
            if (!this.locked.Contains(chem))
            {
                this.locked.Add(chem);
            }

            Invalidate();
        }

        public void UnlockChemical(IChemical chem)
        {
            this.locked.Remove(chem);
            Invalidate();
        }

        public void UnlockChemicals()
        {
            this.locked.Clear();
            Invalidate();
        }

        #endregion

        /// <summary>
        /// Unhides the row and expands the rows above it.
        /// </summary>
        private void Reveal(IResultProducer producer)
        {
            for (var node = producer; node != null; node = node.Parent)
            {
                List.HiddenNodes.Remove(node);
                if (node != producer)
                {
                    this.collapsed.Remove(node);
                }
            }
        }

        private IResultProducer Find(int producerId) => Descendants(List.RootProducers).FirstOrDefault(p => p.Id == producerId);

        private static IEnumerable<IResultProducer> Descendants(IEnumerable<IResultProducer> producers)
        {
            return producers.SelectMany(p => new[] { p }.Concat(Descendants(p.ChildNodes)));
        }
    }
}
