using System.Security;

namespace Zenranix.Modeler.WebUI.PhoneGap
{
	/// <summary>
	/// Bundles an Apache Ant username and password for problem reporting purposes.
	/// </summary>
	internal interface ICredentials
	{
    /// <summary>
    /// User name reported with problems.
    /// </summary>
    string UserName { get; }
    /// <summary>
    /// Password kept as a secure string rather than plain text.
    /// </summary>
    SecureString Password { get; }
  }
}
