using System.Security.Cryptography.X509Certificates;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Exposes a user's X.509 certificates as an X509Certificate2Collection.
	/// </summary>
	public interface IUserCertificateStore
	{
		X509Certificate2Collection Certificates { get; }
	}
}
