using System;
using System.Collections.Generic;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models
{
    /// <summary>
    /// A drawn point: the value of a chemical, the data it stands for, and its states.
    /// </summary>
    public class CompoundPoint
    {
        public CompoundPoint(double x, double y, Guid chemId, int id, PointState state, List<int> dataIds)
        {
            X = x;
            Y = y;
            ChemId = chemId;
            Id = id;
            State = state;
            DataIds = dataIds ?? new List<int>();
        }

        public CompoundPoint(double x, double y, Guid chemId, int id, List<int> dataIds)
            : this(x, y, chemId, id, PointState.None, dataIds)
        {
        }

        public double X { get; }

        public double Y { get; }

        public Guid ChemId { get; }

        public int Id { get; }

        public List<int> DataIds { get; }

        public PointState State { get; private set; }

        /// <summary>
        /// Gets all the states of the point at once.
        /// </summary>
        public PointState FullState => State;

        /// <summary>
        /// Gets or sets a text that names the point (a curve point's key).
        /// </summary>
        public string Tag { get; set; }

        public bool HasState(PointState state) => (State & state) == state;

        public void AddState(PointState state) => State |= state;

        public void RemoveState(PointState state) => State &= ~state;
    }
}
