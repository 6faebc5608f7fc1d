/*
 * Stores QSAR statistics such as count, R2, Fisher and AIC as nullable values, where null means
 * the statistic is not available. Each property reads and writes its own backing field, the
 * interface members read the same fields, and Clear returns the instance to the all-null state of
 * a new object.
 */
using System;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.ChemId;

namespace Toolbox.General.Data
{
    /// <summary>
    /// The implementation of ToolboxStatistics which handles the statistic parameters.
    /// </summary>
    [Serializable]
    public class ToolboxStatistics : IToolboxQsarStatistics
	{
	    #region Properties

	    private int? _dataCount;
	    private double? _r2;
	    private double? _r2adj;
	    private double? _q2;
        private double? _ssr;
	    private double? _sdev;
	    private double? _fisher;
	    private double? _confLevel;
	    private double? _fisherCritical;
	    private double? _lof;
	    private double? _aic;
	    private double? _fit;

	    public int? DataCount
	    {
	        get { return _dataCount; }
            set { _dataCount = value; }
	    }
        public double? R2
        {
            get { return _r2; }
            set { _r2 = value; }
        }
        public double? R2adj
        {
            get { return _r2adj; }
            set { _r2adj = value; }
        }
        public double? Q2
        {
            get { return _q2; }
            set { _q2 = value; }
        }
        public double? SSR
        {
            get { return _ssr; }
            set { _ssr = value; }
        }
        public double? Sdev
        {
            get { return _sdev; }
            set { _sdev = value; }
        }
        public double? Fisher
        {
            get { return _fisher; }
            set { _fisher = value; }
        }
        public double? ConfLevel
        {
            get { return _confLevel; }
            set { _confLevel = value; }
        }
        public double? FisherCritical
        {
            get { return _fisherCritical; }
            set { _fisherCritical = value; }
        }
        public double? LOF
        {
            get { return _lof; }
            set { _lof = value; }
        }
        public double? AIC
        {
            get { return _aic; }
            set { _aic = value; }
        }
        public double? FIT
        {
            get { return _fit; }
            set { _fit = value; }
        }
	    #endregion Properties

        #region IToolboxQsarStatistics Members

        /// <summary>
        /// These three interface members are implemented explicitly, so they are visible only
        /// through IToolboxQsarStatistics and under names that differ from the public properties.
        /// They read the same fields as DataCount, FisherCritical and Sdev, so a value set through
        /// those properties is what the interface reports.
        /// </summary>
        int? IToolboxQsarStatistics.Count => DataCount;
        double? IToolboxQsarStatistics.Fisher_tab => FisherCritical;
        double? IToolboxQsarStatistics.S => Sdev;

        /// <summary>
        /// Sets every one of the twelve fields to null; a statistic added to the class needs its
        /// field reset here too, or its value survives a Clear.
        /// </summary>
        public void Clear()
        {
            _dataCount = null;
            _r2 = null;
            _r2adj = null;
            _q2 = null;
            _ssr = null;
            _sdev = null;
            _fisher = null;
            _confLevel = null;
            _fisherCritical = null;
            _lof = null;
            _aic = null;
            _fit = null;
        }

        #endregion
    }
}
