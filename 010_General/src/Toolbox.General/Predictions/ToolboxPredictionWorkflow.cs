using System;

namespace Toolbox.General.Predictions
{

    /// <summary>
    /// Toolbox Workflow Definition
    /// </summary>
    [Serializable]
    public class ToolboxPredictionWorkflow
    {
        /// <summary>
        /// Workflow Type
        /// </summary>
        private PredictionWorkflowType _workflowType;

        /// <summary>
        /// Batch Mode
        /// </summary>
        private bool _isBatchMode;

        /// <summary>
        /// Title of the workflow
        /// </summary>
        private string _workflowTitle;

        /// <summary>
        /// Description of the workflow
        /// </summary>
        private string _workflowInfo;

        /// <summary>
        /// Workflow Type
        /// </summary>
        public PredictionWorkflowType WorkflowType
        {
            // Plain accessors with no validation; any value, including null text, is stored as
            // given.
            get { return _workflowType; }
            set { _workflowType = value; }
        }

        /// <summary>
        /// Title of the Workflow
        /// </summary>
        public string WorkflowTitle
        {
            get { return _workflowTitle; }
            set { _workflowTitle = value; }
        }

        /// <summary>
        /// Description of the Workflow
        /// </summary>
        public string WorkflowInfo
        {
            get { return _workflowInfo; }
            set { _workflowInfo = value; }
        }

        /// <summary>
        /// Workflow used in Batch Mode
        /// </summary>
        public bool IsBatchMode
        {
            get { return _isBatchMode; }
            set { _isBatchMode = value; }
        }


        /// <summary>
        /// Constructor used for XML deserialization
        /// </summary>
        public ToolboxPredictionWorkflow()
        {
            // Sets type Default with empty title and info, so neither string is null after this
            // constructor.
            Initialize(PredictionWorkflowType.Default, "", "");
        }

        /// <summary>
        /// The Toolbox constructor
        /// </summary>
        /// <param name="type">workflow type</param>
        /// <param name="title">workflow title</param>
        /// <param name="info">workflow description</param>
        public ToolboxPredictionWorkflow(PredictionWorkflowType type, string title, string info)
        {
            // Arguments pass through unchecked; a null title or info is stored as given.
            Initialize(type, title, info);
        }

        #region private functons
        
        /// <summary>
        /// Common private initialization
        /// </summary>
        /// <param name="type">workflow type</param>
        /// <param name="title">workflow title</param>
        /// <param name="info">workflow description</param>
        private void Initialize(PredictionWorkflowType type, string title, string info)
        {
            // Initialize leaves _isBatchMode untouched, so both constructors start with false
            // until IsBatchMode is set.
            _workflowType = type;
            _workflowTitle = title;
            _workflowInfo = info;

        }

        #endregion
    }


}
