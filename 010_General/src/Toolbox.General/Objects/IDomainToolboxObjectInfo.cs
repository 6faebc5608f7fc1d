namespace Toolbox.General.Objects
{
    /// <summary>Info of a prediction domain object.</summary>
    public interface IDomainToolboxObjectInfo : IToolboxObjectInfo
    {
    }
}
