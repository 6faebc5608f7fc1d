/*
 * Gives a two-letter code for automated and standard workflows; any other type, such as Default,
 * gets an empty string.
 */
namespace Toolbox.General.Predictions
{
    public static class PredictionWorkflowTypeHelper
    {
        public static string Abbrevition(this PredictionWorkflowType wf)
        {
            switch (wf)
            {
                case PredictionWorkflowType.Automated:
                    return "AW";
                case PredictionWorkflowType.Standard:
                    return "SW";
                default:
                    return string.Empty;
            }
        }
    }
}
