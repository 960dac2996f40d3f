/*
 * Downloads a WSDL document and every document it references through a discovery client, then
 * turns the fetched contracts and schemas into a service description collection and one compiled
 * XML schema set. The public FromUrl checks the URL string and maps each kind of exception to a
 * localized failure result. The private overload does the work: it attaches client certificates
 * and optional credentials, discovers and resolves references, sorts contract and schema
 * references by URL, moves the description fetched from the requested URL to the front, and
 * compiles every schema together. If a proxy asks for authentication, discovery is retried once
 * with the stored proxy credentials.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Description;
using System.Web.Services.Discovery;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Security;
using ServiceDescription = System.Web.Services.Description.ServiceDescription;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class WsdlCompiler : IWsdlCompiler
    {
        /// <summary>
        /// Used only to decrypt the stored proxy password when discovery hits a proxy that requires
        /// authentication.
        /// </summary>
        private readonly IDataProtector dataProtector;
        /// <summary>
        /// The private FromUrl asks this factory for a client on every call, then adds certificates
        /// and credentials to that client.
        /// </summary>
        private readonly IDiscoveryClientFactory discoveryClientFactory;
        private readonly IModelerSettingsManager _modelerSettingsManager;
        private readonly IUserCertificateStore _userCertificateStore;
        private readonly IWebProxyManager webProxyManager;

        public WsdlCompiler(IDataProtector dataProtector, IDiscoveryClientFactory discoveryClientFactory,
            IModelerSettingsManager modelerSettingsManager, IUserCertificateStore userCertificateStore, IWebProxyManager webProxyManager)
        {
            this.dataProtector = dataProtector;
            this.discoveryClientFactory = discoveryClientFactory;
            _modelerSettingsManager = modelerSettingsManager;
            _userCertificateStore = userCertificateStore;
            this.webProxyManager = webProxyManager;
        }

        /// <summary>
        /// Validates the URL text, runs the import, and converts exceptions into failure results;
        /// success wraps the compiled WSDL.
        /// </summary>
        public Result<CompiledWsdl> FromUrl(IProject project, string url, ICredentials credentials = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                return Result.Failure<CompiledWsdl>("The WSDL URL is empty.");
            }
            // Relative or malformed text such as "service.wsdl" is rejected here, before any
            // network call.
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return Result.Failure<CompiledWsdl>("The WSDL URL is not in the right format.");
            }

            try
            {
                return Result.Success(FromUrl(project, new Uri(url), credentials));
            }
            catch (WebException e)
            {
                var logger = LogManager.GetCurrentClassLogger();
                // A proxy authentication failure gets a fixed message; any other web error quotes
                // the inner exception's message, which may be null.
                var msg = Network.IsProxyAuthenticationRequired(e)
                    ? Network.ProxyAuthenticationErrorMessage
                    : Localizations.I18n("An error occurred while retrieving the WSDL document: {0}.", e.InnerException?.Message);
                LoggerUtil.ErrorException(logger, msg.OriginalValue, e);
                return Result.Failure<CompiledWsdl>(e, msg);
            }
            catch (XmlSchemaException e)
            {
                var logger = LogManager.GetCurrentClassLogger();
                var msg = Localizations.I18n("An error occurred while parsing the XML Schema in the WSDL document: {0}.", e.Message);
                LoggerUtil.ErrorException(logger, msg.OriginalValue, e);
                return Result.Failure<CompiledWsdl>(e, msg);
            }
            catch (ImportWsdlException e)
            {
                // The failure is built from e.InnerException alone, with no extra message, and
                // nothing is logged on this path.
                return Result.Failure<CompiledWsdl>(e.InnerException);
            }
            catch (Exception e)
            {
                // Every other exception, including an InvalidOperationException that the private
                // FromUrl rethrows, is reported with this fixed message and is not logged.
                var msg = (LocalizableString)
                    "The specified document does not seem to be a valid WSDL document. See the error message in " +
                    "Details or use an external tool such as soapUI to validate this WSDL.";
                return Result.Failure<CompiledWsdl>(e, msg);
            }
        }

        private CompiledWsdl FromUrl(IProject project, Uri url, ICredentials credentials = null)
        {
            var discoveryClient = discoveryClientFactory.Create();

            // User-store certificates come first, then the project's client certificates; ToArray
            // runs the lazy iterator once so AddRange receives a finished array.
            var certificates = GetClientCertificates(project.Settings.CertificateSettings.Certificates).ToArray();
            discoveryClient.ClientCertificates.AddRange(certificates);

            // Without explicit credentials, the client keeps whatever credentials it already has.
            if (credentials != null)
            {
                discoveryClient.Credentials = credentials;
            }

            try
            {
                DoWithProxy(() => discoveryClient.DiscoverAny(url.AbsoluteUri));
            }
            catch (InvalidOperationException e)
            {
                // Discovery errors are keyed by reference type name; only a failed contract
                // reference is turned into a readable message, and any other
                // InvalidOperationException is rethrown unchanged.
                if (!discoveryClient.Errors.Contains("System.Web.Services.Discovery.ContractReference"))
                {
                    throw;
                }
                var ex = discoveryClient.Errors["System.Web.Services.Discovery.ContractReference"];
                string msgs = ex.Message;
                // Joins the whole inner-exception chain, one message per line; outer message "A"
                // with inner "B" gives "A" + newline + "B".
                while ((ex = ex.InnerException) != null)
                {
                    msgs += Environment.NewLine + ex.Message;
                }
                throw new ImportWsdlException(msgs, e);
            }
            // After discovery, resolving fills References with every imported WSDL and schema
            // document, not only the first one.
            discoveryClient.ResolveAll();

            var descriptions = new List<ServiceDescription>();
            var schemata = new List<XmlSchema>();

            // References is a dictionary, so only the entry values, the reference objects, are
            // kept.
            var discoveryReferences = discoveryClient.References.Cast<DictionaryEntry>().Select(r => r.Value).ToList();

            // Sorting by URL gives a fixed order no matter how the dictionary enumerates its
            // entries.
            foreach (var discoveryReference in discoveryReferences.OfType<ContractReference>().OrderBy(r => r.Url))
            {
                // Ensure that the correct data in the wsdl is updated
                discoveryReference.Contract.RetrievalUrl = discoveryReference.Url;
                descriptions.Add(discoveryReference.Contract);
            }
            foreach (var discoveryReference in discoveryReferences.OfType<SchemaReference>().OrderBy(r => r.Url))
            {
                var schema = discoveryReference.Schema;
                // Records where each external schema was fetched from before it joins the schema
                // set.
                schema.SourceUri = discoveryReference.Url;
                schemata.Add(schema);
            }

            // Descriptions are passed in URL order; BuildServiceDescriptionCollection then moves
            // the requested document to the front.
            var serviceDescriptionCollection = BuildServiceDescriptionCollection(descriptions, url);

            var schemaSet = CompileSchemaSet(schemata, descriptions);

            return new CompiledWsdl(serviceDescriptionCollection, schemaSet);
        }

        /// <summary>
        /// Runs the action; if it fails because a proxy needs authentication, it decrypts the
        /// stored proxy password, sets it with the stored user name as default proxy credentials,
        /// and runs the action exactly once more, letting a second failure propagate.
        /// </summary>
        private void DoWithProxy(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (WebException e) when (Network.IsProxyAuthenticationRequired(e))
            {
                var modelerSettings = _modelerSettingsManager.Settings;
                var proxyPassword = this.dataProtector.DecryptToSecureString(modelerSettings.EncryptedProxyPassword);
                webProxyManager.SetDefaultCredentials(modelerSettings.ProxyUserName, proxyPassword);
                action.Invoke();
            }
        }

        private static ServiceDescriptionCollection BuildServiceDescriptionCollection(
            IEnumerable<ServiceDescription> serviceDescriptions, Uri url)
        {
            // Sorting on a bool puts true first, and LINQ ordering is stable, so the rest keep
            // their URL order; with requested URL b and retrieval URLs a, b, c the result is b, a,
            // c.
            var orderedDescriptions = serviceDescriptions
                .OrderByDescending(sd => new Uri(sd.RetrievalUrl).Equals(url));

            var result = new ServiceDescriptionCollection();
            foreach (var serviceDescription in orderedDescriptions)
            {
                result.Add(serviceDescription);
            }
            return result;
        }

        /// <summary>
        /// Builds one schema set from the external schemas plus the schemas embedded in each WSDL's
        /// types section, adds the SOAP encoding and standard XML namespaces, and compiles it.
        /// </summary>
        private static XmlSchemaSet CompileSchemaSet(IEnumerable<XmlSchema> schemata, IReadOnlyCollection<ServiceDescription> serviceDescriptions)
        {
            // Important note: schema location in imports are ignored and resolved at compile time by the Modeler.
            var schemaSet = new XmlSchemaSet { XmlResolver = null };

            // Include all types from the wsdl and the types from the schema imports
            foreach (var schema in schemata)
            {
                schemaSet.Add(schema);
            }

            foreach (var serviceDescription in serviceDescriptions)
            {
                // Prefix declarations made on the WSDL root element, which embedded schemas often
                // rely on.
                var wsdlNamespaces = serviceDescription.Namespaces.ToArray();
                foreach (XmlSchema schema in serviceDescription.Types.Schemas)
                {
                    // The schema's own declarations come first, then the WSDL's, so qualified
                    // names in the schema can use prefixes declared only on the WSDL root.
                    var allNamespaces = schema.Namespaces.ToArray().Concat(wsdlNamespaces).ToArray();

                    var xsn = new XmlSerializerNamespaces();
                    for (int i = 0; i < allNamespaces.Length; i++)
                    {
                        XmlQualifiedName ns = allNamespaces[i];
                        xsn.Add(ns.Name, ns.Namespace);
                    }
                    // Replaces the schema's namespace declarations with the merged set before the
                    // schema is added.
                    schema.Namespaces = xsn;

                    schemaSet.Add(schema);
                }
            }

            // Soap encoding schema is imported by the wsdl parser by reference, but we need
            // the schema to be there after the compilation.
            if (!schemaSet.Contains("http://schemas.xmlsoap.org/soap/encoding/"))
            {
                // Added from a bundled resource only when absent, so the set never holds two
                // schemas for the SOAP encoding namespace.
                schemaSet.AddIgnoreDtd(null, Resources.Soap_encoding_xsd, "http://schemas.xmlsoap.org/soap/encoding/");
            }

            schemaSet.AddStandardXmlNamespaces();
            // Compile checks all schemas together; a schema error here reaches the public FromUrl
            // as an XmlSchemaException.
            schemaSet.Compile();

            return schemaSet;
        }

        /// <summary>
        /// Lazy iterator; it yields every certificate in the user store, then only the project
        /// certificates marked as client certificates.
        /// </summary>
        private IEnumerable<X509Certificate> GetClientCertificates(
            IEnumerable<ICertificate> projectCertificates)
        {
            foreach (var cert in _userCertificateStore.Certificates)
            {
                yield return cert;
            }

            // Project certificates of any other type are skipped.
            foreach (var cert in projectCertificates.Where(c => c.Type == CertificateType.Client))
            {
                yield return cert.GetCertificate();
            }
        }
    }
}
