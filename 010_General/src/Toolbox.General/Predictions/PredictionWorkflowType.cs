using System;

namespace Toolbox.General.Predictions
{
    /// <summary>
    /// Default is 0, so an unset field selects step-by-step querying.
    /// </summary>
    [Serializable]
    public enum PredictionWorkflowType
    {
        // Use the default settings. This means, that the all the information for the workflow should be queried on a step by step basis.
        Default = 0,
        // Use the settings from the active workflow.
        Automated = 1,
        // Standard workflow. This means, that the prediction result preview can open any report input parameters.
        Standard = 2
    }
}
