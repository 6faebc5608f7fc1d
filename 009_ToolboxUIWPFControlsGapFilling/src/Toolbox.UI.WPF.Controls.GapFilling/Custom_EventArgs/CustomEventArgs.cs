/*
 * Event argument types for gap-filling events, plus a Prism PubSubEvent announcing a newly loaded
 * state list. Each type carries data such as the chemical list, selected compound points, a
 * prediction approach, session navigation, a descriptor pair, parsed descriptors or an accepted
 * workflow. They hold values set in the constructor and add no behaviour, except that
 * MarkByWsEventArgs and PredictionAcceptedEventArgs replace null inputs with empty defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using Prism.Events;
using Toolbox.Client.Declarations;
using Toolbox.General.Predictions;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models;


namespace Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs
{
	/// <summary>
	/// The points go to the PointEventArgs base. The constructor sets the inherited AutoScroll to
	/// true on every instance.
	/// </summary>
	public class ChemicalListSelectedPointsChangedEventArgs : PointEventArgs, IChemicalListArgs
	{
        /// <summary>
        /// Backing field for StateList; the setter stores any value, including null.
        /// </summary>
        private IGapFillingStateList _list;
		public ChemicalListSelectedPointsChangedEventArgs(IGapFillingStateList list, IEnumerable<CompoundPoint> points)
			:base(points)
		{
            StateList = list;
			AutoScroll = true;
		}
        /// <summary>
        /// List concerned by the event
        /// </summary>
        public IGapFillingStateList StateList {
            get
            {
                return _list;
            }
            set
            {
                _list = value;
            }
        }
	}

	/// <summary>
	/// Pairs the approach to create with the chemical list it applies to.
	/// </summary>
	public class GapFillingApproachEventArgs : EventArgs
	{
		private ToolboxPredictionApproach _approach;
		private IChemicalList _chemicalList;
		/// <summary>
		/// Need to create a new approach
		/// </summary>
		public ToolboxPredictionApproach NewApproach
		{
			get { return _approach; }
			set { _approach = value; }
		}

		public GapFillingApproachEventArgs(ToolboxPredictionApproach ap, IChemicalList chemicalList)
		{
			NewApproach = ap;
			ChemicalList = chemicalList;
		}

		public IChemicalList ChemicalList
		{
			get { return _chemicalList; }
			set { _chemicalList = value; }
		}
	}

	public class GapFillingEventArgs : EventArgs
	{
		/// <summary>
		/// A public mutable field rather than a property, so handlers can overwrite the session id.
		/// </summary>
		public int GapFillingSessionID;

		public GapFillingEventArgs(int sessionID)
		{
			GapFillingSessionID = sessionID;
		}
	}

	public class GapFillingListEventArgs : EventArgs
	{
		/// <summary>
		/// Readonly, so the list reference is fixed at construction.
		/// </summary>
		public readonly IGapFillingStateList GapFillingList;

		public GapFillingListEventArgs(IGapFillingStateList gfList)
		{
			GapFillingList = gfList;
		}
	}
    /// <summary>
    /// Class encapsulating args used to control the state of the current GFState session data
    /// </summary>
	public class GFViewPersistanceEventArgs : EventArgs
	{
		private IChemicalList _chemicalList;
		/// <summary>
		/// Navigation direction or kind used to choose which in-memory session to move to.
		/// </summary>
		private EnGFSessionNavigationType _nav;
		/// <summary>
		/// data required with which to move between GapFillingState Sessions held in memory
		/// </summary>
		public GFViewPersistanceEventArgs(EnGFSessionNavigationType nav, IChemicalList chemicalList)
		{
			Nav = nav;
			ChemicalList = chemicalList;
		}

		public IChemicalList ChemicalList
		{
			get { return _chemicalList; }
			set { _chemicalList = value; }
		}

		public EnGFSessionNavigationType Nav
		{
			get { return _nav; }
			set { _nav = value; }
		}
    }

    /// <summary>
    /// Class encapsulating data required to calculate the intercorrelation object
    /// </summary>
    public class IntercorrelationChangedEventArgs : EventArgs
    {
        private IChemicalList _chemicalList;

        /// <summary>
        /// The two descriptors plotted against each other.
        /// </summary>
        private Descriptor _y, _x;
        public IChemicalList ChemicalList
        {
            get { return _chemicalList; }
            set { _chemicalList = value; }
        }
        public Descriptor Y
        {
            get { return _y; }
            set { _y = value; }
        }
        public Descriptor X
        {
            get { return _x; }
            set { _x = value; }
        }
        /// <summary>
        /// The constructor takes x before y, the reverse of the property declaration order, so
        /// positional calls must pass the X descriptor first.
        /// </summary>
        public IntercorrelationChangedEventArgs(IChemicalList chemicalList, Descriptor x, Descriptor y)
        {
            ChemicalList = chemicalList;
            X = x;
            Y = y;
        }
    }

    public class MarkByWsEventArgs : ChemicalListEventArgs
    {
        public readonly IEnumerable<string> WsCalculators;
        public MarkByWsEventArgs(IChemicalList chemicalList, IEnumerable<string> wsCalculators = null) : base(chemicalList)
        {
            // ToList takes a snapshot, so later changes to the caller's sequence are not seen. A
            // null argument becomes an empty list, so WsCalculators is never null.
            WsCalculators = wsCalculators?.ToList() ?? new List<string>();
        }
    }

    /// <summary>
    /// Prism event raised through the event aggregator; subscribers receive the loaded
    /// IGapFillingStateList.
    /// </summary>
    public class NewStateLoaded : PubSubEvent<IGapFillingStateList>
	{ }

    public class OptionsExportEventArgs : EventArgs
    {
        /// <summary>
        /// The setter is internal, so only this assembly assigns Options. Options stays null until
        /// it is set.
        /// </summary>
        public ObservableCollection<OptionNode> Options { get; internal set; }
    }

    /// <summary>
    /// Class encapsulating data required to manage the state of the current GapFillingSession
    /// </summary>
    public class ParseStateChangedEventArgs : EventArgs
    {
        private IList<Descriptor> _x;
        private IChemicalList _chemicalList;
        /// <summary>
        /// New list of descriptors
        /// </summary>
        public IList<Descriptor> NewDescriptors
        {
            get { return _x; }
            set { _x = value; }
        }

        /// <summary>
        /// RaiseEvent only stores the flag; what it means is left to the handlers that read it.
        /// </summary>
        public ParseStateChangedEventArgs(IChemicalList chemicalList, IList<Descriptor> x, bool raise)
        {
            NewDescriptors = x;
            ChemicalList = chemicalList;
            RaiseEvent = raise;
        }

        public IChemicalList ChemicalList
        {
            get { return _chemicalList; }
            set { _chemicalList = value; }
        }
        private bool _raiseEvent;

        public bool RaiseEvent
        {
            get { return _raiseEvent; }
            set { _raiseEvent = value; }
        }
    }

    public class PredictionAcceptedEventArgs : ChemicalListEventArgs
    {
        public readonly ToolboxPredictionWorkflow Workflow;
        public PredictionAcceptedEventArgs(IChemicalList chemicalList, ToolboxPredictionWorkflow workflow) : base(chemicalList)
        {
            // A null workflow is replaced by one with the default PredictionWorkflowType and two
            // empty strings, so Workflow is never null.
            Workflow = workflow ?? new ToolboxPredictionWorkflow(default(PredictionWorkflowType), "", "");
        }
    }
}
