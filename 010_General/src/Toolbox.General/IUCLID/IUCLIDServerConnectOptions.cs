/*
 * Holds the server name, port text, user name and password used to connect to an IUCLID server.
 */
using System.Security;

namespace Toolbox.General.IUCLID
{
    public class IUCLIDServerConnectOptions
    {
        public string ServerName { get; set; }
        public string Port { get; set; }
        public string Username { get; set; }
        public SecureString Password { get; set; }
    }
}
