using System;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.Shared.Session.SessionAPIParameters.Domain
{
    /// <summary>
    /// Checks whether a chemical is in an applicability domain.
    /// </summary>
    public class CheckDomainApiParameters : SessionBasicParameters
    {
        public CheckDomainApiParameters(TaskChem chemical, Guid domainGuid)
        {
            Chemical = chemical;
            DomainGuid = domainGuid;
        }

        public TaskChem Chemical { get; }

        public Guid DomainGuid { get; }
    }

    /// <summary>
    /// Answer to <see cref="CheckDomainApiParameters"/>.
    /// </summary>
    public class CheckDomainApiResult : SessionBasicResult
    {
        public TbDomainStatus DomainStatus { get; set; }
    }
}
