namespace Toolbox.General.User
{
    /// <summary>
    /// Passed to server calls for the restricted-data policy. UserName and ClientId identify
    /// different things and are not interchangeable.
    /// </summary>
    public interface IToolboxUser
    {
        /// <summary>
        ///  GetClientDefaultPolicy user properties. Each object can provide
        /// an aplication with the awareness about the user which currently
        /// calls the object by its methods or properties. Obviously
        /// this is an client user, not a server user.
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Client identifier (not user id!)
        /// </summary>
        string ClientId { get; }
    }
}
