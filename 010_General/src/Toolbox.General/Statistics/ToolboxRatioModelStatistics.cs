/*
 * Extends the base model counts with twelve nullable double statistics, each a plain get/set over
 * its own field where null means not available. Instances come either from the Lamar container
 * through the parameterless constructor or as copies of another IToolboxRatioModelStatistics, and
 * Clear empties both the inherited counts and these statistics.
 */
using Lamar;
using System;
using Toolbox.General.Objects.Qsars;

namespace Toolbox.General.Statistics
{
    /// <summary>
    /// Serializable stores the private fields, so renaming or removing one changes the shape of
    /// data written earlier.
    /// </summary>
    [Serializable()]
    public class ToolboxRatioModelStatistics : ToolboxModelStatistics, IToolboxRatioModelStatistics
    {
        private double? _r2;
        private double? _r2adj;
        private double? _q2;
        private double? _ssr;
        private double? _sdev;
        private double? _s;
        private double? _fisher;
        private double? _fisherThreshold;
        private double? _confLevel;
        private double? _errorDispersion;
        private double? _xMean;
        private double? _ssx;

        /// <summary>
        /// Lamar otherwise picks the constructor with the most parameters it can satisfy; this
        /// attribute makes it build the type with the empty constructor instead of the copying one.
        /// </summary>
        [DefaultConstructor]
        public ToolboxRatioModelStatistics() { }

        /// <summary>
        /// Unlike the base constructor, other must not be null: the base call tolerates it but the
        /// reads below would throw a NullReferenceException.
        /// </summary>
        public ToolboxRatioModelStatistics(IToolboxRatioModelStatistics other) : base(other)
        {
            this.R2 = other.R2;
            this.R2adj = other.R2adj;
            this.Q2 = other.Q2;
            this.SSR = other.SSR;
            this.Sdev = other.Sdev;
            this.S = other.S;
            this.Fisher = other.Fisher;
            this.FisherThreshold = other.FisherThreshold;
            this.ConfLevel = other.ConfLevel;
            this.ErrorDispersion = other.ErrorDispersion;
            this.XMean = other.XMean;
            this.SSX = other.SSX;
        }


        public override void Clear()
        {
            // The base reset runs first so inherited counts are cleared too; the fields below are
            // set directly, which matches going through the properties since they hold no extra
            // logic.
            base.Clear();
            this._r2 = null;
            this._r2adj = null;
            this._q2 = null;
            this._ssr = null;
            this._sdev = null;
            this._s = null;
            this._fisher = null;
            this._fisherThreshold = null;
            this._confLevel = null;
            this._errorDispersion = null;
            this._xMean = null;
            this._ssx = null;
          
        }

        public double? R2
        {
            get => _r2;
            set => _r2 = value;
        }

        public double? R2adj
        {
            get => _r2adj;
            set => _r2adj = value;
        }

        public double? Q2
        {
            get => _q2;
            set => _q2 = value;
        }

        public double? SSR
        {
            get => _ssr;
            set => _ssr = value;
        }

        public double? Sdev
        {
            get => _sdev;
            set => _sdev = value;
        }

        public double? S
        {
            get => _s;
            set => _s = value;
        }

        public double? Fisher
        {
            get => _fisher;
            set => _fisher = value;
        }

        public double? FisherThreshold
        {
            get => _fisherThreshold;
            set => _fisherThreshold = value;
        }

        public double? ConfLevel
        {
            get => _confLevel;
            set => _confLevel = value;
        }

        public double? ErrorDispersion
        {
            get => _errorDispersion;
            set => _errorDispersion = value;
        }

        public double? XMean
        {
            get => _xMean;
            set => _xMean = value;
        }

        public double? SSX
        {
            get => _ssx;
            set => _ssx = value;
        }
    }
}
