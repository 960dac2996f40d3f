/*
 * Turns a VersionedService into WSDL 1.1 text, or into a standalone XSD of its operation types,
 * and returns either one as an indented string. Each public entry first checks IsValid, then
 * Initialize caches the custom header schema, SetNamespaces fills the prefix table, and the
 * thread-static XmlElementUtil is pointed at the target document so that every Create call lands
 * there. GetWsdlResult writes definitions, types, messages, port type, binding and service in that
 * order, and names such as {Name}Request, {Name}Response, {Name}PortType and {Name}Soap link the
 * sections together. XsdComplexElement and XsdSimpleElement build the operation element types,
 * while the header type depends on HeaderAuthentication.
 */
using System;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    public class WsdlBuilder
    {
        /// <summary>
        /// Base URL to which the service name and version path are appended for the soap:address
        /// location.
        /// </summary>
        private readonly string webserviceHandlerUrl;
        private readonly VersionedService service;
        private readonly XmlDocument document;
        /// <summary>
        /// Root wsdl:definitions element; it stays null until GetWsdlResult creates it, and every
        /// WSDL Write step appends under it.
        /// </summary>
        private XmlElement definitions;
        private readonly XmlNamespaces namespaces;
        /// <summary>
        /// The xsd:schema inside wsdl:types; WriteTypes sets it and WriteAuthenticationType adds
        /// the username/password element to it, so types must be written before the authentication
        /// type.
        /// </summary>
        private XmlElement mainSchemaElement;
        /// <summary>
        /// This field and the schema text below are set by Initialize only for Custom
        /// authentication and stay null otherwise; GetHeaderSchema returns null when the text is
        /// null.
        /// </summary>
        private ImportMappingXmlSchemaRef customAuthenticationSchemaRef;
        private string customAuthenticationSchema;

        /// <summary>
        /// The XmlElementUtil document and namespace table of this thread are set here;
        /// GetWsdlResult and GetXsdResult set them again before writing.
        /// </summary>
        public WsdlBuilder(string webserviceHandlerUrl, VersionedService service)
        {
            this.webserviceHandlerUrl = webserviceHandlerUrl;
            this.service = service;
            namespaces = new XmlNamespaces();

            document = new XmlDocument();
            XmlElementUtil.document = document;
            XmlElementUtil.namespaces = namespaces;
        }

        /// <summary>
        /// Returns false for a missing service, name or target namespace. It also returns false for
        /// Custom authentication whose import mapping does not resolve to an XML schema reference
        /// with non-empty schema text. In either case the public methods return an empty string
        /// instead of a document.
        /// </summary>
        private bool IsValid()
        {
            if (service == null)
                return false;
            if (String.IsNullOrEmpty(service.Name))
                return false;
            if (String.IsNullOrEmpty(service.TargetNamespace))
                return false;
            if (service.HeaderAuthentication == HeaderAuthentication.Custom)
            {
                ImportMappingXmlSchemaRef schemaRef = GetCustomAuthenticationSchemaRef();
                if (schemaRef == null)
                    return false;

                if (String.IsNullOrEmpty(GetCustomAuthenticationSchema(schemaRef)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Caches the same custom schema reference and text that IsValid checked, so later steps
        /// read fields instead of resolving them again; for other authentication kinds the fields
        /// are left untouched.
        /// </summary>
        private void Initialize()
        {
            if (service.HeaderAuthentication == HeaderAuthentication.Custom)
            {
                customAuthenticationSchemaRef = GetCustomAuthenticationSchemaRef();
                customAuthenticationSchema = GetCustomAuthenticationSchema(customAuthenticationSchemaRef);
            }
        }

        public String GetWsdlResult()
        {
            if (!IsValid())
                return string.Empty;

            Initialize();

            // Namespaces must be registered before the first Create, because Create looks up each
            // prefix and an unknown prefix throws KeyNotFoundException; the utility is pointed
            // here again because another builder on this thread may have redirected it since
            // construction.
            SetNamespaces();
            XmlElementUtil.document = document;
            XmlElementUtil.namespaces = namespaces;

            // Creating the element on the document itself makes wsdl:definitions the document
            // root.
            definitions = document.Create("wsdl:definitions");

            WriteDefinitions();
            WriteTypes();
            WriteMessages();
            WritePortTypes();
            WriteBindings();
            WriteServices();

            // IndentedXml parses the serialized text again and makes sure it starts with a UTF-8
            // XML declaration.
            return document.OuterXml.IndentedXml();
        }

        public String GetXsdResult()
        {
            if (!IsValid())
                return string.Empty;

            Initialize();
            SetNamespaces();

            // A separate document keeps the XSD apart from the builder's WSDL document; its root
            // is xsd:schema rather than wsdl:definitions.
            var xsdDocument = new XmlDocument();
            XmlElementUtil.document = xsdDocument;
            XmlElementUtil.namespaces = namespaces;

            XmlElement schemaElement = xsdDocument.Create("xsd:schema");
            // Only the operation request and response elements are written; no header
            // authentication types go into this XSD.
            WriteXsd(schemaElement);
            return xsdDocument.OuterXml.IndentedXml();
        }

        private void SetNamespaces()
        {
            // AddNamespace overwrites existing prefixes, so repeated calls on the same builder
            // simply assign the same URIs again; tns maps to the service's own target namespace.
            namespaces.AddNamespace("wsdl", "http://schemas.xmlsoap.org/wsdl/");
            namespaces.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
            namespaces.AddNamespace("soap", "http://schemas.xmlsoap.org/wsdl/soap/");
            namespaces.AddNamespace("http", "http://schemas.xmlsoap.org/wsdl/http/");
            namespaces.AddNamespace("tns", service.TargetNamespace);
        }

        private void WriteXsd(XmlElement parentElement)
        {
            if (parentElement == null)
                return;

            // The standalone schema declares only the xsd prefix and its targetNamespace; element
            // types are written with the same helpers used for wsdl:types.
            parentElement.Attribute("xmlns:xsd", namespaces["xsd"]);
            parentElement.Attribute("targetNamespace", service.TargetNamespace);

            foreach (var operation in service.Operations)
            {
                WriteInputParametersTypes(parentElement, operation);
                WriteResponseType(parentElement, operation);
            }
        }

        private void WriteDefinitions()
        {
            definitions.Attribute("name", service.Name);
            definitions.Attribute("targetNamespace", service.TargetNamespace);
            definitions.Attribute("xmlns:wsdl", namespaces["wsdl"]);
            definitions.Attribute("xmlns:xsd", namespaces["xsd"]);
            definitions.Attribute("xmlns:soap", namespaces["soap"]);
            definitions.Attribute("xmlns:http", namespaces["http"]);
            definitions.Attribute("xmlns:tns", namespaces["tns"]);

            // Only Custom authentication adds the atns prefix, bound to the header schema's own
            // targetNamespace attribute; if the schema's root has no such attribute, no atns
            // declaration is written.
            if (HeaderAuthentication.Custom != service.HeaderAuthentication)
                return;

            XmlNode schema = GetHeaderSchema();

            if (schema == null || schema.Attributes == null)
                return;

            XmlAttribute attribute = schema.Attributes.Cast<XmlAttribute>().FirstOrDefault(a => a.Name == "targetNamespace");
            if (attribute == null)
                return;

            definitions.Attribute("xmlns:atns", attribute.Value);
        }

        private void WriteTypes()
        {
            // wsdl:types holds one xsd:schema for the service's operations and, for Custom
            // authentication, a second imported schema appended beside it.
            XmlElement types = definitions.Create("wsdl:types");
            XmlElement schemaElement = types.Create("xsd:schema");

            // Attribute returns the same element, so mainSchemaElement is the xsd:schema just
            // created.
            mainSchemaElement = schemaElement.Attribute("targetNamespace", service.TargetNamespace);

            // For each operation, a request element named after the operation and a response
            // element named {Name}Response are added; WriteMessages refers to both by these names.
            foreach (var operation in service.Operations)
            {
                WriteInputParametersTypes(mainSchemaElement, operation);
                WriteResponseType(mainSchemaElement, operation);
            }

            WriteAuthenticationType(types);
        }

        /// <summary>
        /// Builds the request element: an xsd:element named after the operation, wrapping a
        /// complexType sequence with one entry per parameter, where the parameter's data type
        /// decides the entry's form. For example, a list parameter Orders with object element name
        /// Order produces Orders containing a repeatable Order element (minOccurs 0, maxOccurs
        /// unbounded).
        /// </summary>
        private void WriteInputParametersTypes(XmlNode parentElement, PublishedOperation operation)
        {
            XmlElement element = parentElement.Create("xsd:element").Attribute("name", operation.Name);
            XmlElement sequence = element.CreateSequence();

            foreach (PublishedParameter parameter in operation.Parameters)
            {
                // The data type is looked up on the operation by parameter name, not read from the
                // parameter itself.
                DataType type = operation.GetParameterDataType(parameter.ParameterId.Name);

                // A list gets an extra wrapper element named ElementName around the repeatable
                // elements named ObjectElementName; the wrapper is made optional with minOccurs 0
                // when the parameter is optional.
                if (type.IsList)
                {
                    XmlElement e = sequence.Create("xsd:element");
                    e.Attribute("name", parameter.ElementName);

                    if (parameter.IsOptional)
                        e.Attribute("minOccurs", "0");

                    XmlElement subSequence = e.CreateSequence();
                    new XsdComplexElement().BuildXsdAttribute(subSequence, parameter.ObjectElementName, type.Entity, true, parameter.Members);

                }
                else if (type.IsObject)
                {
                    // A single object becomes one complex element directly in the sequence;
                    // IsOptional is not applied to it here.
                    new XsdComplexElement().BuildXsdAttribute(sequence, parameter.ElementName, type.Entity, false, parameter.Members);
                }
                else
                {
                    // Anything else is a primitive or an enumeration, and XsdSimpleElement writes
                    // it without a length limit because no length is passed.
                    new XsdSimpleElement().BuildXsd(sequence, parameter.ElementName, parameter.IsOptional, type);
                }
            }
        }

        /// <summary>
        /// Writes {Name}Response from the microflow's return type: an object or list becomes one
        /// complex element, repeatable for a list, and a primitive becomes a required simple
        /// element. Void leaves an empty sequence.
        /// </summary>
        private void WriteResponseType(XmlNode parentElement, PublishedOperation operation)
        {
            var microflow = operation.Microflow;
            var type = microflow.ReturnType;
            XmlElement element = parentElement.Create("xsd:element");
            element.Attribute("name", string.Format("{0}Response", operation.Name));
            XmlElement sequence = element.CreateSequence();

            if (type.IsObject || type.IsList)
            {
                new XsdComplexElement().BuildXsdAttribute(sequence, operation.ReturnElementName, type.Entity, type.IsList, operation.ReturnMembers);
            }
            else if (!type.IsVoid)
            {
                new XsdSimpleElement().BuildXsd(sequence, operation.ReturnElementName, false, type);
            }
            // nothing to do for void
        }

        /// <summary>
        /// None adds nothing. UsernamePassword adds an authentication element with string username
        /// and password to the main schema. Custom appends a copy of the import mapping's schema to
        /// wsdl:types.
        /// </summary>
        private void WriteAuthenticationType(XmlNode typesElement)
        {
            HeaderAuthentication av = service.HeaderAuthentication;

            if (av == HeaderAuthentication.None)
                return;
            if (av == HeaderAuthentication.UsernamePassword)
            {
                // The element goes into mainSchemaElement rather than typesElement, so it lives in
                // the tns namespace and matches the tns:authentication reference from
                // GetRootElementName.
                XmlElement element = mainSchemaElement.Create("xsd:element").Attribute("name", "authentication");
                XmlElement sequence = element.CreateSequence();

                sequence.Create("xsd:element").Attribute("name", "username").Attribute("type", "xsd:string");
                sequence.Create("xsd:element").Attribute("name", "password").Attribute("type", "xsd:string");

            }
            else if (av == HeaderAuthentication.Custom)
            {
                // GetHeaderSchema parses the schema text again on each call, so the node appended
                // here is a fresh import, separate from the one read in WriteDefinitions.
                XmlNode xmlSchema = GetHeaderSchema();
                if (xmlSchema == null)
                    return;

                typesElement.AppendChild(xmlSchema);
            }
        }

        /// <summary>
        /// Each operation gets a {Name}Request and a {Name}Response message: the request's
        /// parameters part points at tns:{Name}, and the response's result part points at
        /// tns:{Name}Response, matching the elements written in WriteTypes.
        /// </summary>
        private void WriteMessages()
        {
            foreach (PublishedOperation operation in service.Operations)
            {
                XmlElement inMessage = definitions.Create("wsdl:message").Attribute("name", string.Format("{0}Request", operation.Name));

                // With any authentication, a request_header part referencing the header root
                // element is added first; WriteSoapActions binds this part into soap:header.
                if (service.HeaderAuthentication != HeaderAuthentication.None)
                {
                    inMessage.Create("wsdl:part").
                            Attribute("name", "request_header").
                            Attribute("element", GetRootElementName());
                }

                inMessage.Create("wsdl:part").
                        Attribute("name", "parameters").
                        Attribute("element", string.Format("tns:{0}", operation.Name));

                XmlElement outMessage = definitions.Create("wsdl:message").Attribute("name", string.Format("{0}Response", operation.Name));

                outMessage.Create("wsdl:part").
                        Attribute("name", "result").
                        Attribute("element", string.Format("tns:{0}Response", operation.Name));
            }
        }

        /// <summary>
        /// One port type named {Name}PortType lists every operation; WriteBindings refers to it by
        /// this name through tns.
        /// </summary>
        private void WritePortTypes()
        {
            XmlElement portType = definitions.Create("wsdl:portType").Attribute("name", string.Format("{0}PortType", service.Name));

            foreach (PublishedOperation operation in service.Operations)
            {
                WriteOperations(portType, operation);
            }
        }

        private void WriteOperations(XmlNode parentElement, PublishedOperation publishedOperation)
        {
            XmlElement operation = parentElement.Create("wsdl:operation").Attribute("name", publishedOperation.Name);

            // The documentation is set through InnerText, so it is stored as escaped text rather
            // than parsed as markup.
            operation.Create("wsdl:documentation").InnerText = publishedOperation.Documentation;

            operation.Create("wsdl:input").
                    Attribute("message", string.Format("tns:{0}Request", publishedOperation.Name));

            operation.Create("wsdl:output").
                    Attribute("message", string.Format("tns:{0}Response", publishedOperation.Name));
        }

        /// <summary>
        /// The binding {Name}Soap uses document style over the SOAP HTTP transport, and its
        /// per-operation entries use the same operation names as the port type.
        /// </summary>
        private void WriteBindings()
        {
            XmlElement binding = definitions.Create("wsdl:binding");
            binding.Attribute("name", string.Format("{0}Soap", service.Name));
            binding.Attribute("type", string.Format("tns:{0}PortType", service.Name));

            XmlElement soapBinding = binding.Create("soap:binding");
            soapBinding.Attribute("style", "document");
            soapBinding.Attribute("transport", "http://schemas.xmlsoap.org/soap/http");

            foreach (PublishedOperation publishedOperation in service.Operations)
            {
                WriteSoapActions(binding, publishedOperation);
            }
        }

        private void WriteSoapActions(XmlNode parentElement, PublishedOperation operation)
        {
            XmlElement soapOperation = parentElement.Create("wsdl:operation").Attribute("name", operation.Name);
            // The SOAP action is the target namespace directly followed by the operation name,
            // with no separator; for example, namespace ns/ and operation Get give ns/Get.
            soapOperation.Create("soap:operation").
                    Attribute("soapAction", service.TargetNamespace + operation.Name);

            XmlElement input = soapOperation.Create("wsdl:input");
            // When a header is used, soap:header takes the request_header part, and soap:body is
            // limited to the parameters part below, which keeps the header part out of the body.
            if (service.HeaderAuthentication != HeaderAuthentication.None)
            {
                XmlElement soapHeader = input.Create("soap:header");
                soapHeader.
                        Attribute("message", string.Format("tns:{0}Request", operation.Name)).
                        Attribute("part", "request_header").
                        Attribute("use", "literal");
            }

            input.Create("soap:body").Attribute("parts", "parameters").Attribute("use", "literal");

            XmlElement output = soapOperation.Create("wsdl:output");
            output.Create("soap:body").Attribute("use", "literal");
        }

        /// <summary>
        /// The endpoint is the handler URL, then the service name, then the version path. Version 0
        /// adds no suffix; for example, handler base B, name Orders and version 2 give
        /// BOrders/2/soap1.
        /// </summary>
        private void WriteServices()
        {
            var version = service.VersionNumber == 0 ? "" : string.Format("/{0}/{1}", service.VersionNumber,
                    "soap1");

            XmlElement svc = definitions.Create("wsdl:service");
            svc.Attribute("name", service.Name);

            XmlElement port = svc.Create("wsdl:port");
            port.Attribute("name", service.Name + "Port");
            port.Attribute("binding", string.Format("tns:{0}Soap", service.Name));

            XmlElement soapAddress = port.Create("soap:address");
            soapAddress.Attribute("location", string.Format("{0}{1}{2}", webserviceHandlerUrl, service.Name, version));
        }

        /// <summary>
        /// Returns the qualified element name for the request_header part. For Custom, the prefix
        /// of XsdRootElementName is dropped, and atns: is added only when the schema text contains
        /// targetNamespace anywhere; for example, ns:Auth becomes atns:Auth, or plain Auth when the
        /// text has no such word.
        /// </summary>
        private string GetRootElementName()
        {
            if (service.HeaderAuthentication == HeaderAuthentication.UsernamePassword)
                return "tns:authentication";

            // This method is reached only when authentication is not None, so this branch handles
            // Custom, for which IsValid and Initialize have produced a non-null reference and
            // non-empty schema text.
            string rootRef = customAuthenticationSchemaRef.XsdRootElementName.Split(':').Last();

            if (!customAuthenticationSchema.Contains("targetNamespace"))
                return rootRef;

            return string.Format("atns:{0}", rootRef);
        }

        /// <summary>
        /// Parses the cached schema text into its own document with external resolution turned off,
        /// then imports the root element into the builder's WSDL document. The import is needed
        /// because a node can only be appended within the document that owns it. Malformed text
        /// makes LoadXml throw an XmlException.
        /// </summary>
        private XmlNode GetHeaderSchema()
        {
            if (customAuthenticationSchema == null)
                return null;

            var newDocument = new XmlDocument();
            newDocument.XmlResolver = null;

            newDocument.LoadXml(customAuthenticationSchema);

            XmlElement newSchema = newDocument.DocumentElement;
            if (newSchema == null)
                return null;

            XmlNode schemaNode = document.ImportNode(newSchema, true);

            return schemaNode;
        }

        /// <summary>
        /// Resolves the service's import mapping reference against the service; returns null when
        /// the reference does not resolve or the mapping's schema reference is not an
        /// ImportMappingXmlSchemaRef.
        /// </summary>
        private ImportMappingXmlSchemaRef GetCustomAuthenticationSchemaRef()
        {
            ImportMapping import = service.ImportMappingId.ApplyResolve(service);
            if (import == null)
                return null;

            return import.SchemaRef as ImportMappingXmlSchemaRef;
        }

        /// <summary>
        /// Returns the first stored schema content, or null when the schema has no contents; it
        /// returns an empty string when the reference or the schema is missing. IsValid treats both
        /// null and empty as invalid.
        /// </summary>
        private string GetCustomAuthenticationSchema(ImportMappingXmlSchemaRef schemaRef)
        {
            if (schemaRef == null)
                return string.Empty;

            MxXmlSchema schema = schemaRef.GetXmlSchema();
            if (schema == null)
                return string.Empty;

            return schema.DbSchemaContentss.Select(s => s.Contents).FirstOrDefault();
        }
    }
}
