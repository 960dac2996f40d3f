/*
 * Builds and keeps a model of a WSDL service description. Discovery resolves the given URL
 * together with the WSDL documents and XML schemas it references. Each service that has a valid
 * SOAP-over-HTTP port becomes a ServiceInfo. The WSDL and schema texts are stored as strings so
 * they can be parsed again later. FromUrl and FromWsdl are the entry points, and both run
 * BuildContents, which fills the target namespace, services and contents that the model properties
 * expose. GetSchema compiles the stored schema texts on first use, and Check and Convert read the
 * stored root WSDL to decide whether an older import must be redone.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Description;
    using System.Web.Services.Discovery;
    using System.Xml;
    using System.Xml.Schema;

    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Integration.AppServices;
    using Zenranix.Modeler.Integration.XmlSchemas;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Settings;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Collections;

    [ModelClassAttribute("WebServices", "WsdlDescription")]
    public class WsdlDescription : DocumentObject<ImportedWebService>
    {
        /// <summary>
        /// Set to true after every build; when false and the root WSDL's embedded schemas reference
        /// external locations, Check asks for a re-import, while Convert sets it to true when there
        /// are no such references.
        /// </summary>
        private bool importsHaveLocations;
        /// <summary>
        /// Compiled schema cache, assigned only by GetSchema on its first call.
        /// </summary>
        private Schema _schema;
        /// <summary>
        /// Needed by GetClientCertificates to read the project's certificate settings, so it must
        /// be set before ResolveImports runs.
        /// </summary>
        private IProject _project;

        /// <summary>
        /// Chains to the main constructor with a null owner, so the instance has no owning
        /// document; only the project is taken from the app service.
        /// </summary>
        [UsedImplicitly]
        protected WsdlDescription(ConsumedAppService importedAppService)
            : this((ImportedWebService)null)
        {
            if (importedAppService != null)
            {
                _project = importedAppService.GetProject();
            }
        }

        /// <summary>
        /// Starts empty and is replaced by the target namespace of the chosen service description
        /// in BuildContents.
        /// </summary>
        private string targetNamespace = "";
        /// <summary>
        /// Filled root-first by BuildContents; GetRootServiceDescription and the exporter treat
        /// index 0 as the root WSDL.
        /// </summary>
        private readonly List<WsdlContents> wsdlContentss = new List<WsdlContents>();
        /// <summary>
        /// Holds schema texts in discovery order, each followed by its includes, with duplicate
        /// source URIs left out.
        /// </summary>
        private readonly List<MxXmlSchemaContents> schemaContentss = new List<MxXmlSchemaContents>();
        private readonly List<ServiceInfo> services = new List<ServiceInfo>();

        public WsdlDescription(ImportedWebService importedWebService)
            : base(importedWebService)
        {
            if (importedWebService != null)
            {
                _project = importedWebService.GetProject();
            }
        }

        /// <summary>
        /// Validation problems found while building are appended to messages rather than thrown;
        /// discovery failures propagate as exceptions.
        /// </summary>
        public static WsdlDescription FromUrl(Uri url, List<string> messages, ImportedWebService webService)
        {
            var description = new WsdlDescription(webService);
            description._project = description.GetProject();

            description.BuildContents(url, messages);
            description.ImportsHaveLocations = true; // new version of builder ensures proper locations
            return description;
        }

        /// <summary>
        /// Writes the WSDL text to a temporary file so that the URL-based discovery path can be
        /// reused; build messages are collected but not returned.
        /// </summary>
        public static WsdlDescription FromWsdl(string wsdl, IProject project)
        {
            var tempPath = Path.GetTempFileName();
            File.WriteAllText(tempPath, wsdl);
            var messages = new List<string>();
            // The project is set explicitly because the protected constructor takes it from a null
            // app service, and certificate lookup during discovery needs it.
            var description = new WsdlDescription((ConsumedAppService)null) { _project = project };
            description.BuildContents(new Uri(tempPath), messages);
            description.ImportsHaveLocations = true; // new version of builder ensures proper locations
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }

            return description;
        }

        /// <summary>
        /// Resolves all documents, picks the target namespace, creates ServiceInfos for usable SOAP
        /// ports, then stores WSDL and schema texts and runs the schema importer over them to
        /// collect its messages.
        /// </summary>
        private void BuildContents(Uri url, List<string> messages)
        {
            var imports = ResolveImports(url);

            // Determine target namespace from ServiceDescription corresponding to url, or choose first. This is the target
            // namespace for generated use. Generating code for multiple namespaces is therefor not supporting (MIC-972).
            var serviceDescription = imports.ServiceDescriptions.FirstOrDefault(sd => new Uri(sd.RetrievalUrl).Equals(url));
            // Falls back to the first description when no retrieval URL equals the requested one;
            // First requires discovery to have returned at least one description.
            if (serviceDescription == null)
            {
                serviceDescription = imports.ServiceDescriptions.First();
            }

            targetNamespace = serviceDescription.TargetNamespace;

            // Bindings may live in a different WSDL document than their service, so FindBinding
            // searches a collection holding every discovered description.
            var serviceDescriptionCollection = new ServiceDescriptionCollection();
            foreach (ServiceDescription sd in imports.ServiceDescriptions)
            {
                serviceDescriptionCollection.Add(sd);
            }

            // Create service infos
            var serviceQuery = imports.ServiceDescriptions.SelectMany(sd => sd.Services.Cast<Service>()).ToList();
            // Services without any SOAP address port are skipped without a message.
            foreach (Service service in serviceQuery)
            {
                SoapAddressBinding soapAddress;
                var port = FindSoapPort(service, out soapAddress);

                if (port != null)
                {
                    // Determine SOAP version
                    var version = soapAddress is Soap12AddressBinding ? SoapVersion.Soap12 : SoapVersion.Soap11;

                    // Find Port for SOAP address. Show messages if not valid, but never prevent building of contents because service descriptions are often not valid
                    var binding = ServiceDescriptionCollectionUtil.FindBinding(serviceDescriptionCollection, port.Binding);
                    if (binding == null)
                    {
                        messages.Add(String.Format("SOAP binding '{0}' does not exist.", port.Binding.Name));
                        // Each continue drops only this service; building goes on with the
                        // remaining services.
                        continue;
                    }

                    System.Web.Services.Description.SoapBinding soapBinding = null;
                    // When several SOAP binding extensions are present, the last one wins; SOAP
                    // 1.2 bindings also match because their type derives from SoapBinding.
                    foreach (var ext in binding.Extensions)
                    {
                        if (ext is System.Web.Services.Description.SoapBinding)
                        {
                            soapBinding = (System.Web.Services.Description.SoapBinding)ext;
                        }
                    }

                    if (soapBinding == null)
                    {
                        messages.Add(String.Format("SOAP binding element is required in binding '{0}'.", binding.Name));
                        continue;
                    }

                    var style = soapBinding.Style == SoapBindingStyle.Rpc ? SoapStyle.Rpc : SoapStyle.Document;
                    // An empty transport is rejected separately so the user sees a
                    // missing-attribute message rather than an unexpected-transport one.
                    if (soapBinding.Transport == "")
                    {
                        messages.Add(String.Format("Transport attribute is required at SOAP binding inside binding '{0}'.", binding.Name));
                        continue;
                    }

                    if (soapBinding.Transport != "http://schemas.xmlsoap.org/soap/http")
                    {
                        messages.Add(String.Format("Unexpected transport '{0}' in SOAP binding inside binding '{1}'. Only SOAP over HTTP is supported.", soapBinding.Transport, binding.Name));
                        continue;
                    }

                    // Receives the whole description collection and the resolved imports so
                    // bindings, elements and types can be looked up across documents; it may add
                    // its own messages.
                    var serviceInfo = ServiceInfo.Create(
                        this, serviceDescriptionCollection, service, port.Name, soapAddress.Location, version, binding, style, imports, messages);
                    services.Add(serviceInfo);
                }
            }

            // Save contents: make sure the file for url is saved first.
            foreach (var sd in imports.ServiceDescriptions.OrderByDescending(sd => new Uri(sd.RetrievalUrl).Equals(url)))
            {
                var wsdlContents = new WsdlContents(this, sd.RetrievalUrl, WsdlUtil.GetContents(sd));
                wsdlContentss.Add(wsdlContents);
            }

            // Save includes
            var seenIncludes = new List<Uri>();
            foreach (XmlSchema schema in imports.Schemas)
            {
                AddSchema(schema, seenIncludes);
            }

            // The compiled result is not kept here; this pass only reports problems in the stored
            // schema texts.
            var schemaImporter = new SchemaImporter();
            schemaImporter.ImportSchemata(SchemaContentsStrings);
            messages.AddRange(schemaImporter.Messages);
        }

        /// <summary>
        /// Stores the schema, then recursively follows its xs:include children. Schemas with an
        /// empty SourceUri are never deduplicated and are stored with an empty location.
        /// </summary>
        private void AddSchema(XmlSchema schema, List<Uri> seenIncludes)
        {
            if (!String.IsNullOrEmpty(schema.SourceUri))
            {
                var location = new Uri(schema.SourceUri);
                if (seenIncludes.Contains(location))
                {
                    return;
                }

                seenIncludes.Add(location);
            }

            var schemaContents = new MxXmlSchemaContents(this, schema.SourceUri ?? "", XmlSchemaUtil.GetContents(schema));
            schemaContentss.Add(schemaContents);

            // Only includes are followed; imports and redefines are filtered out by OfType.
            foreach (XmlSchemaInclude include in schema.Includes.OfType<XmlSchemaInclude>())
            {
                AddSchema(include.Schema, seenIncludes);
            }
        }

        [ModelProperty("TargetNamespace", RetentionType.Document)]
        public string TargetNamespace
        {
            get { return targetNamespace; }
            internal set { targetNamespace = value; }
        }

        /// <summary>
        /// Exposes the same list as WsdlContentss for persistence as a revision-local resource.
        /// </summary>
        [ModelProperty("WsdlContentss", RetentionType.RevisionLocalResource)]
        internal List<WsdlContents> DbWsdlContentss
        {
            get { return wsdlContentss; }
        }

        public IList<WsdlContents> WsdlContentss
        {
            get { return wsdlContentss; }
        }

        [ModelProperty("SchemaContentss", RetentionType.RevisionLocalResource)]
        internal List<MxXmlSchemaContents> DbSchemaContentss
        {
            get { return schemaContentss; }
        }

        /// <summary>
        /// Read-only view over the stored list; DbSchemaContentss exposes the list itself for
        /// persistence.
        /// </summary>
        public ReadOnlyList<MxXmlSchemaContents> SchemaContentss
        {
            get { return schemaContentss.ReadOnly(); }
        }

        /// <summary>
        /// Rebuilt on every access, in stored schema order.
        /// </summary>
        private ReadOnlyList<string> SchemaContentsStrings
        {
            get { return schemaContentss.ConvertAll(s => s.Contents).ReadOnly(); }
        }

        [ModelProperty("Services", RetentionType.Document)]
        internal List<ServiceInfo> DbServices
        {
            get { return services; }
        }

        public ReadOnlyList<ServiceInfo> Services
        {
            get { return services.ReadOnly(); }
        }

        [ModelProperty("ImportsHaveLocations", RetentionType.RevisionLocalResource)]
        internal bool ImportsHaveLocations
        {
            get { return importsHaveLocations; }
            [UsedImplicitly]
            set { importsHaveLocations = value; }
        }

        /// <summary>
        /// False when no WSDL text was stored, which Check reports as needing a re-import.
        /// </summary>
        public bool IsValid
        {
            get { return WsdlContentss.Any(); }
        }

        /// <summary>
        /// Runs discovery with the user's client certificates, then separates the resolved
        /// references into WSDL contracts and XML schemas.
        /// </summary>
        private WsdlImports ResolveImports(Uri url)
        {
            var protocol = new DiscoveryClientProtocol();

            // Add user certificates auto installer should be installed
            protocol.ClientCertificates.AddRange(this.GetClientCertificates());

            // DiscoverAny fetches the document at the URL and registers the references it finds; a
            // failure on a contract reference is turned into an ImportWsdlException with a
            // readable message.
            try
            {
                protocol.DiscoverAny(url.AbsoluteUri);
            }
            catch (WebException)
            {
                throw;
            }
            catch (InvalidOperationException ex)
            {
                // .NET bug: if an import element has both namespace and location attributes and the namespace attribute value is different from the
                // target namespace of the imported location, the import fails with:
                //       'A reference was made to schema <schema location>
                //        when imported by a contract in namespace <wsdl namespace> [wsdl:import/ns=<xsd namespace> location=schema.xsd]'
                // This occurs for instance when a XML Schema imports itself ('chameleion circuit') as a workaround for MIC-849.
                // Such imports are skipped by the Microsoft schema importer as well, but the import is still added to protocol.Errors causing
                // an exception.
                // As a workaround, we abort import when there are still errors in the protocol and give the exception message to the user.
                if (!protocol.Errors.Contains("System.Web.Services.Discovery.ContractReference"))
                {
                    throw;
                }

                // Joins the recorded error's message with the messages of its inner exceptions,
                // one per line.
                var ex2 = protocol.Errors["System.Web.Services.Discovery.ContractReference"];
                var message = ex2.Message;
                while ((ex2 = ex2.InnerException) != null)
                {
                    message += Environment.NewLine + ex2.Message;
                }

                throw new ImportWsdlException(message, ex);
            }

            // Downloads the remaining referenced documents so protocol.References holds every
            // contract and schema.
            protocol.ResolveAll();

            var contracts = new List<ServiceDescription>();
            var schemata = new List<XmlSchema>();
            // An entry can be a contract, a schema or another reference type; only the first two
            // are kept.
            foreach (DictionaryEntry item in protocol.References)
            {
                var contractRef = item.Value as ContractReference;
                if (contractRef != null)
                {
                    contracts.Add(contractRef.Contract);
                }

                var schemaRef = item.Value as SchemaReference;
                if (schemaRef != null)
                {
                    var schema = schemaRef.Schema;
                    // Recording the reference URL as SourceUri lets AddSchema deduplicate schemas
                    // and store their location, which the exporter later maps to file names.
                    schema.SourceUri = schemaRef.Ref;
                    schemata.Add(schema);
                }
            }

            return new WsdlImports(contracts, schemata);
        }

        /// <summary>
        /// Combines all certificates in the current user's default certificate store with the
        /// project's client certificates; certificates of other types in the project settings are
        /// ignored.
        /// </summary>
        private X509Certificate[] GetClientCertificates()
        {
            var certificate = new List<X509Certificate>();
            var certificateStore = new X509Store(StoreLocation.CurrentUser);

            certificateStore.Open(OpenFlags.ReadOnly);
            foreach (var cert in certificateStore.Certificates)
            {
                certificate.Add(cert);
            }

            // Add user certificates auto installer should be installed
            foreach (var certificateObject in this._project.Settings.Certificates)
            {
                if (certificateObject.Type == CertificateType.ClientCertificate)
                {
                    certificate.Add(certificateObject.GetCertificate());
                }
            }

            return certificate.ToArray();
        }

        /// <summary>
        /// Scans every port and extension. A SOAP 1.1 address always replaces the current choice,
        /// and a SOAP 1.2 address is taken only when nothing was found yet. For example, a 1.2 port
        /// followed by a 1.1 port yields the 1.1 port; the reverse order also yields the 1.1 port.
        /// Returns null with a null address when no port has a SOAP address.
        /// </summary>
        internal static Port FindSoapPort(Service service, out SoapAddressBinding soapAddressBinding)
        {
            Port portFound = null;
            soapAddressBinding = null;
            foreach (Port port in service.Ports)
            {
                foreach (var extension in port.Extensions)
                {
                    bool isSoapAddress = extension is SoapAddressBinding;
                    bool isSoap12Address = extension is Soap12AddressBinding;

                    if (isSoapAddress && (!isSoap12Address || soapAddressBinding == null))
                    {
                        // SOAP 1.1 has priority over 1.2
                        portFound = port;
                        soapAddressBinding = (SoapAddressBinding)extension;
                    }
                }
            }

            return portFound;
        }

        /// <summary>
        /// An old description without schema location references needs no re-import, so it is
        /// marked as up to date before the base conversion runs.
        /// </summary>
        protected override bool Convert()
        {
            if (!ImportsHaveLocations
                && !HasImports())
            {
                ImportsHaveLocations = true;
            }

            return base.Convert();
        }

        /// <summary>
        /// Compiles the stored schema texts on first call and returns the same instance afterwards.
        /// </summary>
        public Schema GetSchema()
        {
            if (_schema == null)
            {
                var schemaImporter = new SchemaImporter();
                ReadOnlyList<string> schemaContents = SchemaContentsStrings;
                _schema = schemaImporter.ImportSchemata(schemaContents);
            }

            return _schema;
        }

        /// <summary>
        /// Exact, case-sensitive name match; returns the first match or null.
        /// </summary>
        public ServiceInfo FindService(string serviceName)
        {
            return services.Find(s => s.Name == serviceName);
        }

        /// <summary>
        /// Each lookup returns null when any level of service, operation or parameter is missing.
        /// </summary>
        public OperationInfo FindOperation(string serviceName, string operationName)
        {
            var service = FindService(serviceName);
            return service != null ? service.FindOperation(operationName) : null;
        }

        public SimpleParameterInfo FindSimpleParameter(string serviceName, string operationName, ElementPath parameterPath, bool isHeaderParameter)
        {
            var operation = FindOperation(serviceName, operationName);
            return operation != null ? operation.FindSimpleParameter(parameterPath, isHeaderParameter) : null;
        }

        public ComplexParameterInfo FindComplexParameter(string serviceName, string operationName, XmlQualifiedName parameterName, XmlQualifiedName parameterTypeName, bool isHeaderParameter)
        {
            var operation = FindOperation(serviceName, operationName);
            return operation != null ? operation.FindComplexParameter(parameterName, parameterTypeName, isHeaderParameter) : null;
        }

        /// <summary>
        /// Adds errors for an empty description and for an old import whose references lack
        /// locations, then lets each service add its own problems.
        /// </summary>
        internal void Check(Problems problems)
        {
            if (!IsValid)
            {
                problems.AddError("Please re-import the service description.").At(this);
            }

            if (!ImportsHaveLocations && HasImports())
            {
                problems.AddError("This version features improvements in handling of web services. As a consequence, you need to re-import the service description of this web service.").At(this);
            }

            foreach (var service in services)
            {
                service.Check(problems);
            }
        }

        /// <summary>
        /// True when any embedded schema in the root WSDL has an include, import or redefine with a
        /// schemaLocation; false when no WSDL is stored.
        /// </summary>
        private bool HasImports()
        {
            var serviceDescription = GetRootServiceDescription();
            if (serviceDescription == null)
            {
                return false;
            }

            foreach (XmlSchema schema in serviceDescription.Types.Schemas)
            {
                foreach (XmlSchemaObject include in schema.Includes)
                {
                    var includeObject = (XmlSchemaExternal)include;
                    if (includeObject.SchemaLocation != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the first stored WSDL text again on every call; returns null when nothing is
        /// stored.
        /// </summary>
        public ServiceDescription GetRootServiceDescription()
        {
            if (wsdlContentss.Count == 0)
            {
                return null;
            }

            return ServiceDescription.Read(new StringReader(wsdlContentss[0].Contents));
        }
    }
}
