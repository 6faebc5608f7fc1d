namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataMatrix
{
    /// <summary>
    /// Sets the metadata hierarchy that the data matrix shows below an endpoint.
    /// </summary>
    public class SessionUpdateTreeHierarchyParameters : SessionListParameters
    {
        /// <param name="documentId">Id of the document.</param>
        /// <param name="listId">Id of the list, -1 for the whole document.</param>
        /// <param name="rigidPath">The endpoint, nodes joined by '#'.</param>
        /// <param name="metadataLabels">The metadata labels in hierarchy order, joined by '#'.</param>
        public SessionUpdateTreeHierarchyParameters(int documentId, int listId, string rigidPath, string metadataLabels)
            : base(documentId, listId)
        {
            RigidPath = rigidPath;
            MetadataLabels = metadataLabels;
        }

        public string RigidPath { get; }

        public string MetadataLabels { get; }
    }
}
