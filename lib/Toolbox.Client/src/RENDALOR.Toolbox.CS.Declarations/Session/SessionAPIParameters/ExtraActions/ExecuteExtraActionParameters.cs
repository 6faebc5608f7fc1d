using RENDALOR.Toolbox.CS.Declarations.Target;
using Toolbox.General.ExtraAction;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ExtraActions
{
    /// <summary>
    /// Runs an extra action of a toolbox object on a chemical.
    /// </summary>
    public class ExecuteExtraActionParameters : SessionBasicParameters
    {
        public ExecuteExtraActionParameters(int? treeNodeId, ChemicalId chemicalId, ExtraActionInfo extraInfo, int command, string payload)
        {
            TreeNodeId = treeNodeId;
            ChemicalId = chemicalId;
            ExtraInfo = extraInfo;
            Command = command;
            Payload = payload;
        }

        /// <summary>
        /// Gets the row of the data matrix the action is run from, or null.
        /// </summary>
        public int? TreeNodeId { get; }

        public ChemicalId ChemicalId { get; }

        public ExtraActionInfo ExtraInfo { get; }

        public int Command { get; }

        public string Payload { get; }
    }

    /// <summary>
    /// Answer to <see cref="ExecuteExtraActionParameters"/>.
    /// </summary>
    public class ExecuteExtraActionResult : SessionBasicResult
    {
        public ExtraActionResult ExtraActionResult { get; set; }
    }
}
