using RENDALOR.Toolbox.CS.Declarations.QA;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical
{
    /// <summary>
    /// Asks how well the CAS number and the structure of a chemical belong together.
    /// </summary>
    public class GetCasSmilesRelationAPIParameters : SessionBasicParameters
    {
        public GetCasSmilesRelationAPIParameters(IChem chemical)
        {
            Chemical = chemical;
        }

        public IChem Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetCasSmilesRelationAPIParameters"/>.
    /// </summary>
    public class GetCasSmilesRelationAPIResult : SessionBasicResult
    {
        public RelationQuality Relation { get; set; }
    }
}
