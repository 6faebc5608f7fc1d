namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// How the endpoint data of a gap filling list are summarised: a medium property state keeps one value per
    /// chemical chosen by the user (its highest or lowest).
    /// </summary>
    public class EndpointSummaryOptions
    {
        public bool MediumPropertyState { get; set; }

        public bool IsMediumPropertyState() => MediumPropertyState;
    }
}
