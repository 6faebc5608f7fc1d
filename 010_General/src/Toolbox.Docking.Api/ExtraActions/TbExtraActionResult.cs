/*
 * Carries the explainer, payload and integer result of an extra action as a data contract
 * implementing ITbExtraActionResult. The private setters leave the values fixed after
 * construction, apart from deserialization.
 */
using System.Runtime.Serialization;

namespace Toolbox.Docking.Api.ExtraActions
{
    /// <summary>
    /// Result of executing an extra action, as passed through the docking API.
    /// </summary>
    [DataContract(Name = "TbExtraActionResult", Namespace = "")]
    public class TbExtraActionResult : ITbExtraActionResult
    {
        /// <summary>
        /// The payload comes before the result here, unlike the order of the properties.
        /// </summary>
        public TbExtraActionResult(string explainer, string payload, int result)
        {
            Explainer = explainer;
            Payload = payload;
            Result = result;
        }

        [DataMember(Name = "Explainer")]
        public string Explainer { get; private set; }

        [DataMember(Name = "Result")]
        public int Result { get; private set; }

        [DataMember(Name = "Payload")]
        public string Payload { get; private set; }
    }
}
