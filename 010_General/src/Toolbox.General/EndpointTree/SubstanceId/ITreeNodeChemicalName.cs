namespace Toolbox.General.EndpointTree.SubstanceId
{
    /// <summary>
    /// The row of the chemical names of the substance identity.
    /// </summary>
    public interface ITreeNodeChemicalName : ITreeNode
    {
    }
}
