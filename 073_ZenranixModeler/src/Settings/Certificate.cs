/*
 * Wraps one imported X.509 certificate as a model element whose persisted state is a type and the
 * raw certificate bytes, decoding those bytes into an X509Certificate2 only when a property, check
 * or viewer first needs it. Import runs through OpenWithDialog: a file dialog picks the path,
 * GetContentType accepts only Cert or Pfx content, GetCertificateDatas reads every certificate in
 * the file and asks for a password if the first read fails, and each certificate becomes a new
 * Certificate whose bytes are re-exported under DEFAULT_PASSWORD. GetCertificate later reads those
 * bytes with that same constant, so export and reload must keep using one password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    [SelectableElement]
    [ModelClass("Settings", "Certificate", SdkName = "Settings$Certificate")]
    public sealed class Certificate : DocumentObject<ICertificateSettings>, ICertificate, IDescribable
    {
        /// <summary>
        /// Fixed password used both when OpenWithDialog exports imported certificates and when
        /// GetCertificate decodes Data; changing it would stop bytes already exported as Pfx under
        /// the old value from loading.
        /// </summary>
        internal const string DEFAULT_PASSWORD = "1";

        /// <summary>
        /// Decoded form of Data, filled on the first GetCertificate call and returned as is on
        /// later calls.
        /// </summary>
        private X509Certificate2 _certificate;

        public const CertificateType DEFAULT_TYPE = CertificateType.Authority;
        private readonly UndoAware<CertificateType> _type;
        private readonly UndoAware<byte[]> _data;

        public string Issuer
        {
            get
            {
                // The true flag selects the issuer's name rather than the subject's; reading it
                // decodes Data if that has not happened yet.
                return GetCertificate().GetNameInfo(X509NameType.SimpleName, true);
            }
        }

        public string Subject
        {
            get
            {
                return GetCertificate().GetNameInfo(X509NameType.SimpleName, false);
            }
        }

        public string ValidPeriod
        {
            get
            {
                // Both dates come from the one cached certificate and are formatted as short dates
                // in the current culture, joined as "NotBefore to NotAfter".
                return   GetCertificate().NotBefore.ToShortDateString() + " to " +
                GetCertificate().NotAfter.ToShortDateString();
            }
        }

        /// <summary>
        /// Lazily decodes Data with DEFAULT_PASSWORD and keeps the result in _certificate, so
        /// Issuer, Subject, ValidPeriod, Check and DisplayCertificate all share one decoded
        /// instance.
        /// </summary>
        public X509Certificate2 GetCertificate()
        {
            if (_certificate == null)
            {
                _certificate = new X509Certificate2(Data, DEFAULT_PASSWORD);
            }
            return _certificate;
        }

        /// <summary>
        /// Starts from the display name of the type and adds the quoted subject only for detailed
        /// requests, which decodes the certificate.
        /// </summary>
        Zenranix.Modeler.Internationalization.LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            var sb = new StringBuilder();
            sb.Append(Description.Type(GetType()));
            // Only the detailed description names the subject, so short listings stay
            // compact.
            if (descriptionType >= DescriptionType.Detailed)
            {
                sb.Append(" for '" + Subject + "'");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Compares the current local time with the validity window: a time before NotBefore adds
        /// CW0193, a time after NotAfter adds CW0046, and a time inside the window adds nothing.
        /// </summary>
        public void Check(IProblems problems)
        {
            if (DateTime.Now < GetCertificate().NotBefore)
            {
                problems.AddWarning(ProblemDescriptions.CW0193__CERTIFICATE_NOT_VALID).At(this);
            }
            if (DateTime.Now > GetCertificate().NotAfter)
            {
                problems.AddWarning(ProblemDescriptions.CW0046__CERTIFICATE_EXPIRED).At(this);
            }
        }

        public void DisplayCertificate()
        {
            // The viewer is parented to the window returned by the default owner strategy, so it
            // opens over that window.
            IDialogOwnerStrategy ownerWindowStrategy = OwnerWindowStrategyProvider.CreateDefaultStrategy();
            X509Certificate2UI.DisplayCertificate(GetCertificate(), ownerWindowStrategy.GetOwnerWindow().Handle);
        }

        /// <summary>
        /// Returns an empty sequence when the file dialog is cancelled, when the content type is
        /// rejected (after its error is shown), or when no certificates are read, which includes a
        /// cancelled password prompt. Otherwise the Select is deferred, so each enumeration builds
        /// fresh Certificate objects; CertificatesUIPart materializes it once with ToList.
        /// </summary>
        public static IEnumerable<Certificate> OpenWithDialog(ICertificateSettings container)
        {
            string filePath = ShowOpenFileDialog();
            if (filePath == null)
            {
                return Enumerable.Empty<Certificate>();
            }
            Result<X509ContentType> contentTypeResult = GetContentType(filePath);
            if (contentTypeResult.Failed)
            {
                Dialogs.Error(contentTypeResult.ErrorMessage);
                return Enumerable.Empty<Certificate>();
            }
            List<X509Certificate2> certDatas = GetCertificateDatas(filePath);
            if (certDatas == null || !certDatas.Any())
            {
                return Enumerable.Empty<Certificate>();
            }
            return certDatas.Select(certData =>
            {
                // A file of content type Cert yields Authority entries and a Pfx file yields
                // Client entries; Data is exported in the same content type the file had, under
                // DEFAULT_PASSWORD.
                return new Certificate(container)
                {
                    Type = contentTypeResult.Value == X509ContentType.Cert ? CertificateType.Authority : CertificateType.Client,
                    Data = certData.Export(contentTypeResult.Value, DEFAULT_PASSWORD)
                };

            });
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog closes with anything but OK; the All
        /// Files filter lets any file through to GetContentType, which does the real check.
        /// </summary>
        private static string ShowOpenFileDialog()
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog
            {
                Title = "Open Certificate File",
                Filter = "Certificate Files (*.cer;*.crt;*.p12;*.pfx)|*.cer;*.crt;*.p12;*.pfx|All Files (*.*)|*.*",
            })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return dialog.FileName;
            }
        }

        /// <summary>
        /// An unreadable file fails with "not a certificate file"; a readable file with any content
        /// type other than Cert or Pfx fails with "not supported".
        /// </summary>
        private static Result<X509ContentType> GetContentType(string filePath)
        {
            X509ContentType contentType;
            try
            {
                contentType = X509Certificate2.GetCertContentType(filePath);
            }
            catch (CryptographicException)
            {
                return Result.Failure<X509ContentType>("File '" + filePath + "' is not a certificate file.");
            }
            switch (contentType)
            {
                case X509ContentType.Cert:
                case X509ContentType.Pfx:
                    return Result.Success(contentType);
            }
            return Result.Failure<X509ContentType>("File '" + filePath + "' is not supported.");
        }

        /// <summary>
        /// First reads with no password; any CryptographicException from that attempt opens a
        /// masked password prompt. Its validator retries the import with each entered password,
        /// stores the list in result on success and rejects the entry with "Incorrect password."
        /// otherwise. Cancelling the prompt returns null.
        /// </summary>
        private static List<X509Certificate2> GetCertificateDatas(string filePath)
        {
            List<X509Certificate2> result = null;
            try
            {
                result = ReadCertificateDatas(filePath);
            }
            catch (CryptographicException)
            {
                // The validator writes the captured result variable, so a successful entry leaves
                // the certificates there for the return at the end.
                using (var dialog = new NameEditorForm("Enter Password", "").ValidateName(password =>
                {
                    try
                    {
                        result = ReadCertificateDatas(filePath, password);
                        return Result.Success();
                    }
                    catch (CryptographicException)
                    {
                        return Result.Failure("Incorrect password.");
                    }
                }))
                {
                    dialog.UsePasswordChar = true;
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return null;
                    }
                }
            }
            return result;
        }

        private static List<X509Certificate2> ReadCertificateDatas(string filePath, string password = null)
        {
            var certs = new X509Certificate2Collection();
            // Exportable is needed so that the later Export in OpenWithDialog can write the
            // certificates back out, including key material from Pfx files; a null password is the
            // first, password-less attempt.
            certs.Import(filePath, password, X509KeyStorageFlags.Exportable);
            return new List<X509Certificate2>(certs.Cast<X509Certificate2>());
        }

        /// <summary>
        /// New certificates start as Authority; Data gets no explicit initial value here, and
        /// OpenWithDialog sets it right after construction.
        /// </summary>
        public Certificate(ICertificateSettings container)
            : base(container)
        {
            _type = new UndoAware<CertificateType>(this, DEFAULT_TYPE);
            _data = new UndoAware<byte[]>(this);
        }

        [ModelProperty("Type", RetentionType.FullRetain, SdkName = "type")]
        public CertificateType Type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }

        [ModelProperty("Data", RetentionType.FullRetain, SdkName = "data")]
        public byte[] Data
        {
            get { return _data.Value; }
            set { _data.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "project-settings";
        }
    }
}
