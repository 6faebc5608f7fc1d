/*
 * Workflow kinds for the user interface; Default is the zero value.
 */
namespace Toolbox.Infrastructure
{
	public enum UIWorkflowType
	{
		Default,
		KeepDocumentTreeVisible,
		Simplified,
		Prediction,
		TAssessment
	}
}
