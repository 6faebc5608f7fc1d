namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// Options of the endpoint relevancy.
    /// </summary>
    public class EndpointRelevancyOptions
    {
    }
}
