/*
 * Holds the certificate settings of a project as a list of ICertificate entries. Each entry keeps
 * raw Data bytes and a Type, Authority or Client. It also gives read-only Issuer, Subject and
 * ValidPeriod text and can return an X509Certificate2 or display the certificate.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public enum CertificateType
    {
		Authority,
		Client
	}

	[ModelInterface("Settings", "Certificate")]
	public interface ICertificate : IDocumentObject<ICertificateSettings>
    {
		string Issuer { get; }
		string Subject { get; }
		string ValidPeriod { get; }

		/// <summary>
		/// GetCertificate returns the framework's X509Certificate2 type, while Data can be set as
		/// plain bytes.
		/// </summary>
		X509Certificate2 GetCertificate();
		void DisplayCertificate();

		CertificateType Type { get; set; }
		byte[] Data { get; set; }
	}

    public interface ICertificateSettings : IProjectSettingsPart
    {
        IList<ICertificate> Certificates { get; }
    }
}
