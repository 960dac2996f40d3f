/*
 * Writes each certificate in the project's certificate settings as a raw file under
 * DeploymentDir/model/certificates, named by the certificate's thumbprint and holding the
 * certificate's Data bytes.
 */
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment
{
    public class CertificateFilesGenerator
    {
        private readonly IProject project;
        private readonly string certificateDirectory;

        public CertificateFilesGenerator(IProject project)
        {
            this.project = project;
            certificateDirectory = Path.Combine(project.DeploymentDir, "model", "certificates");
        }

        public void GenerateCertificateFiles()
        {
            // CreateDirectory does nothing if the folder already exists, so repeated deployments
            // reuse it.
            Directory.CreateDirectory(certificateDirectory);
            foreach (ICertificate certificate in project.Settings.CertificateSettings.Certificates)
            {
                CreateCertificateFile(certificate);
            }
        }

        private void CreateCertificateFile(ICertificate certificate)
        {
            // Two certificates with the same thumbprint map to one path, and File.WriteAllBytes
            // overwrites, so the last one written wins.
            File.WriteAllBytes(Path.Combine(certificateDirectory, certificate.GetCertificate().Thumbprint), certificate.Data);
        }
    }
}
