namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// Relevancy of an endpoint passed through the docking API.
    /// </summary>
    public enum TbRelevancy
    {
        None,
        Plausible,
        PlausibleAlways,
        Suitable,
        Disabled
    }
}
