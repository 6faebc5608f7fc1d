/*
 * Exposes endpoint relevancy options that callers can both read and replace.
 */
using RENDALOR.Toolbox.CS.Declarations.Session;

namespace Toolbox.Infrastructure.Declarations;

public interface IEndpointRelevancyController
{
    EndpointRelevancyOptions Options { get; set; }

}
