/*
 * Groups a target endpoint with the endpoints relevant to it, and enumerates them as one sequence
 * with the target first.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Toolbox.General.EndpointTree
{
    [DataContract]
    public class DesignationOrderedWithRelevant
    {
        [DataMember]
        public DesignationOrdered TargetEndpoint;
        [DataMember]
        public List<DesignationOrdered> RelevantEndpoints;

        public DesignationOrderedWithRelevant(DesignationOrdered targetEndpoint, List<DesignationOrdered> relevantEndpoints)
        {
            // A null list becomes an empty one, so callers can add to it right away. The field
            // stays public and can later be set to null, which AllEndpoints tolerates.
            RelevantEndpoints = relevantEndpoints ?? new List<DesignationOrdered>();
            TargetEndpoint = targetEndpoint;
        }

        public IEnumerable<DesignationOrdered> AllEndpoints
        {
            get
            {
                // Without a target nothing is yielded, even when relevant endpoints exist.
                if (TargetEndpoint == null)
                {
                    yield break;
                }

                yield return TargetEndpoint;

                if (RelevantEndpoints != null)
                {
                    foreach (DesignationOrdered relEndpoint in RelevantEndpoints)
                    {
                        yield return relEndpoint;
                    }
                }
            }
        }
    }
}
