/*
 * Writes each certificate from the project's certificate settings as a raw file under the
 * deployment directory's model/certificates folder, creating that folder first if needed.
 */
using System.IO;

using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Deployment;

public class CertificateFilesGenerator
{
	private readonly IProject project;

	private readonly string certificateDirectory;

	public CertificateFilesGenerator(IProject project)
	{
		this.project = project;
		this.certificateDirectory = Path.Combine(project.DeploymentDir, "model", "certificates");
	}

	public void GenerateCertificateFiles()
	{
		Directory.CreateDirectory(this.certificateDirectory);
		foreach (var certificate in this.project.Settings.CertificateSettings.Certificates)
		{
			this.CreateCertificateFile(certificate);
		}
	}

	private void CreateCertificateFile(Modeler.Settings.ICertificate certificate)
	{
		// The file is named by the certificate's thumbprint, so two entries with the same
		// thumbprint write to one file and the last one wins.
		var file = Path.Combine(this.certificateDirectory, certificate.GetCertificate().Thumbprint);
		File.WriteAllBytes(file, certificate.Data);
	}
}
