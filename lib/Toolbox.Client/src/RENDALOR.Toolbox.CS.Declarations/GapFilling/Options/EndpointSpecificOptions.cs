namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// The options of a descriptor that is the data of an endpoint (the endpoint's path and data filter).
    /// </summary>
    public class EndpointSpecificOptions : global::Toolbox.General.Data.SpecificOptions
    {
    }
}
