using System.Security;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// What the runtime launcher needs to start the server process and reach its admin interface.
/// </summary>
public class LaunchConfig
{
	public string ZenranixInstallDir { get; set; }

	/// <summary>
	/// The deployment directory the server runs from.
	/// </summary>
	public string BaseDir { get; set; }

	public string JvmArguments { get; set; }

	public string JvmExePath { get; set; }

	public string RALMETIXLogDir { get; set; }

	public SecureString ServerPassword { get; set; }

	/// <summary>
	/// The host name the admin interface is reached on; by default this machine.
	/// </summary>
	public string ServerHost { get; set; } = "localhost";

	public int ServerPort { get; set; }

	/// <summary>
	/// Whether the admin interface also listens on the other network interfaces.
	/// </summary>
	public bool ServerPortPublic { get; set; }
}
