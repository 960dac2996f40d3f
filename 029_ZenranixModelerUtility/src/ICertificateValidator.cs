/*
 * Contract that decides whether an X509 certificate is accepted.
 */
using System.Security.Cryptography.X509Certificates;

namespace Zenranix.Modeler.Utility
{
	public interface ICertificateValidator
	{
		bool ValidateCertificate(X509Certificate certificate);
	}
}
