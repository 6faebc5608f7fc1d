namespace Toolbox.General.EndpointTree.SubstanceId
{
    /// <summary>
    /// The row of the CAS numbers of the substance identity.
    /// </summary>
    public interface ITreeNodeCasNumber : ITreeNode
    {
    }
}
