using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.AOP
{
    /// <summary>
    /// The adverse outcome pathways that lead to the endpoints at or below a row of the endpoint tree.
    /// </summary>
    public class GetEndpointAOPsAPIParameters : SessionBasicParameters
    {
        public GetEndpointAOPsAPIParameters(IReadOnlyList<string> path)
        {
            Path = path;
        }

        public IReadOnlyList<string> Path { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetEndpointAOPsAPIParameters"/>.
    /// </summary>
    public class GetEndpointAOPsAPIResult : SessionBasicResult
    {
        public List<AOPInfo> AOPs { get; set; } = new List<AOPInfo>();
    }

    /// <summary>
    /// An adverse outcome pathway: its name and the address of its page.
    /// </summary>
    public class AOPInfo
    {
        public string Name { get; set; }

        public string Url { get; set; }

        public override string ToString() => Name;
    }
}
