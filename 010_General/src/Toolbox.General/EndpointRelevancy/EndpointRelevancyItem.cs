/*
 * Pairs one endpoint designation with the list of designations relevant to it.
 */
using System.Collections.Generic;

namespace Toolbox.General.EndpointRelevancy;

public class EndpointRelevancyItem
{
    public EndpointTree.IDesignation PrimaryEndpoint;
    public List<EndpointTree.IDesignation> RelevantEndpoints;
}
