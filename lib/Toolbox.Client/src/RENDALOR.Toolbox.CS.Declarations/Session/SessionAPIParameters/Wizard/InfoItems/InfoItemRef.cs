namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems
{
    /// <summary>
    /// Reference to an information item of a report.
    /// </summary>
    public class InfoItemRef
    {
    }
}
