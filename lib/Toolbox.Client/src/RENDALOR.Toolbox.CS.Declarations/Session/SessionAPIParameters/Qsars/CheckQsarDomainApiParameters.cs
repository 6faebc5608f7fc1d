using System;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Docking.Api.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Qsars
{
    /// <summary>
    /// Checks whether a chemical is in the applicability domain of a QSAR.
    /// </summary>
    public class CheckQsarDomainApiParameters : SessionBasicParameters
    {
        public CheckQsarDomainApiParameters(TaskChem chemical, Guid qsarGuid)
        {
            Chemical = chemical;
            QsarGuid = qsarGuid;
        }

        public TaskChem Chemical { get; }

        public Guid QsarGuid { get; }
    }

    /// <summary>
    /// Answer to <see cref="CheckQsarDomainApiParameters"/>.
    /// </summary>
    public class CheckQsarDomainApiResult : SessionBasicResult
    {
        public TbDomainStatus DomainStatus { get; set; }
    }
}
