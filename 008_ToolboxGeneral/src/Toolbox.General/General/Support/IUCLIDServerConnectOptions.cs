/*
 * Connection settings for the server: name, port as text, user name and a SecureString password.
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
