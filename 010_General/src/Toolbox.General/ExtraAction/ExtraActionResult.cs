/*
 * Immutable result of an extra action, holding explainer text, a payload and an integer result
 * code. It implements both the Toolbox and the docking API result interfaces, and one constructor
 * copies these values from an API result.
 */
using System;
using Toolbox.Declarations;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.General.Objects;

namespace Toolbox.General.ExtraAction
{
    [Serializable]
    public class ExtraActionResult : IToolboxExtraActionResult, ITbExtraActionResult
    {
        public ExtraActionResult(TbExtraActionResult apiResult) : this(apiResult.Explainer, apiResult.Payload, apiResult.Result)
        {
        }

        public ExtraActionResult(string explainer, string payload, int result)
        {
            Explainer = explainer;
            Payload = payload;
            Result = result;
        }

        public string Explainer { get; }
        public int Result { get; }
        public string Payload { get; }

        /// <summary>
        /// Shared instance with empty strings and result 0.
        /// </summary>
        public static readonly ExtraActionResult EmptyResult = new ExtraActionResult("", "", 0);
    }

}
