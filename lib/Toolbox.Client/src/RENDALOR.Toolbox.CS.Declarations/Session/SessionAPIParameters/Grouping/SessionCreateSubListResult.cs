namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping
{
    /// <summary>
    /// Answer to <see cref="SessionCreateSubListParameters"/>.
    /// </summary>
    public class SessionCreateSubListResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the id of the new list.
        /// </summary>
        public int ResultListId { get; set; } = -1;
    }
}
