using System;
namespace Toolbox.General.Workflows
{
    /// <summary>
    /// Represents workflow working status. 
    /// </summary>
    [Serializable()]
    public enum WfStatus
    {
        /// <summary>
        /// Working in progress or not yet calculated
        /// </summary>
        Working = 0x00000000,

        /// <summary>
        /// Sucess of bootstrap 
        /// </summary>
        Success = 0x00000001,

        /// <summary>
        /// Failure in one bootrapper
        /// </summary>
        Failure = 0x00000002,

        /// <summary>
        /// Failure in workflow
        /// </summary>
        WorkflowFailure = 0x00000003,

        /// <summary>
        /// Cancelled
        /// </summary>
        Cancelled = 0x00000004
    }
}
