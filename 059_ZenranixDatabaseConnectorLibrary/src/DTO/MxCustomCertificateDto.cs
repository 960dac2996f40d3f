/*
 * Certificate file path and password, both empty strings by default.
 */
namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class MxCustomCertificateDto
    {
        public string CertificatePath { get; set; } = string.Empty;

        public string CertificatePassword { get; set; } = string.Empty;
    }
}
