namespace RENDALOR.WFEditor.DockLogic.Interface
{
    /// <summary>
    /// The state of the workflow editor application.
    /// </summary>
    public interface IAppState
    {
    }
}
