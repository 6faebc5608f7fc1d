namespace RENDALOR.Toolbox.CS.Declarations.GapFilling
{
    /// <summary>
    /// State of a gap filling (data gap filling list).
    /// </summary>
    public class GapFillingStateInformation
    {
    }
}
