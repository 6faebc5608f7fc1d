/*
 * Identifies a user by name and client id, both stored as strings and fixed after construction.
 */
using System;
using Lamar;

namespace Toolbox.General.User
{
    [Serializable]
    public class ToolboxUser: IToolboxUser
    {
        private string _userName;
        private string _clientId;

        /// <summary>
        /// Marks this constructor as the one Lamar uses when it builds the type.
        /// </summary>
        [DefaultConstructor]
        public ToolboxUser(string userName, string clientId)
        {
            UserName = userName;
            ClientId = clientId;
        }

        public ToolboxUser(IToolboxUser other) : this(other.UserName, other.ClientId)
        {
        }

        public ToolboxUser(string userName, Guid clientId)
        {
            UserName = userName;
            ClientId = clientId.ToString();
        }

        /// <summary>
        /// The GUID's default string form serves as both the user name and the client id.
        /// </summary>
        public ToolboxUser(Guid clientId) : this(clientId.ToString(), clientId.ToString())
        {
        }
        
        public string UserName { get=> _userName; private set=> _userName = value; }
        public string ClientId { get => _clientId; private set => _clientId = value; }
    }
}
