namespace RENDALOR.Toolbox.CS.Declarations.EndpointTree.Helpers
{
    /// <summary>
    /// How an endpoint tree node relates to a designation (rigid path and metadata).
    /// </summary>
    public enum EndpointPathMatchResult
    {
        /// <summary>
        /// The node does not lead to the designation.
        /// </summary>
        NoMatch,

        /// <summary>
        /// Same rigid path, neither has metadata.
        /// </summary>
        SamePath,

        /// <summary>
        /// Same rigid path and the same metadata.
        /// </summary>
        ExactMatchWithDescription,

        /// <summary>
        /// Same rigid path; the node's metadata are part of the designation's: the designation lies below the node.
        /// </summary>
        PathMatch,

        /// <summary>
        /// Same rigid path; each metadata of the node covers one of the designation's, without being equal.
        /// </summary>
        ClosePathMatch,

        /// <summary>
        /// The designation's rigid path lies below the node's.
        /// </summary>
        RigidDescendant,

        /// <summary>
        /// Of two rigid paths, the second lies below the first.
        /// </summary>
        HardPathDescendant
    }
}
