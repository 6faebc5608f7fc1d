namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping
{
    /// <summary>
    /// Defines a category (group of chemicals) for a list.
    /// </summary>
    public class SessionPrepareCategoryParameters : SessionBasicParameters
    {
    }
}
