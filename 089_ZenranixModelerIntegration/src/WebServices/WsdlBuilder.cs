/*
 * Builds WSDL or standalone XSD text that describes a versioned service's published operations.
 * GetWsdlResult validates the service, loads any custom authentication schema and registers the
 * namespace prefixes. It then writes definitions, types, messages, port types, bindings and
 * services in that order and returns indented XML with a UTF-8 declaration. GetXsdResult writes
 * only the request and response element types into a separate document. Every element goes through
 * the XmlElementUtil extensions, which resolve a "prefix:name" against a thread-static document
 * and namespace map that both result methods set before writing. The header authentication mode
 * shapes the types, message parts and SOAP headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.WebServices {
    public class WsdlBuilder {
        private readonly string webserviceHandlerUrl;
        private readonly VersionedService service;
        private readonly XmlDocument document;
        /// <summary>
        /// Root of the WSDL, created in GetWsdlResult; every later Write method appends beneath it.
        /// </summary>
        private XmlElement definitions;
        private readonly XmlNamespaces namespaces;
        /// <summary>
        /// Set by WriteTypes; WriteAuthenticationType adds the username/password element to it, so
        /// WriteTypes must run first.
        /// </summary>
        private XmlElement mainSchemaElement;
        /// <summary>
        /// These two fields are filled by Initialize only in Custom mode and are read by
        /// GetRootElementName and GetHeaderSchema.
        /// </summary>
        private ImportMappingXmlSchemaRef customAuthenticationSchemaRef;
        private string customAuthenticationSchema;

        public WsdlBuilder(string webserviceHandlerUrl, VersionedService service) {
            this.webserviceHandlerUrl = webserviceHandlerUrl;
            this.service = service;

            namespaces = new XmlNamespaces();
            document = new XmlDocument();
            // XmlElementUtil holds the target document and namespaces for each thread; each
            // GetWsdlResult or GetXsdResult points them at this builder's own before writing.
            XmlElementUtil.document = document;
            XmlElementUtil.namespaces = namespaces;
        }


        /// <summary>
        /// Any failed check makes both result methods return an empty string.
        /// </summary>
        private bool IsValid() {
            if (service == null)
                return false;

            if (string.IsNullOrEmpty(service.Name))
                return false;

            if (string.IsNullOrEmpty(service.TargetNamespace))
                return false;

            if (service.HeaderAuthentication == HeaderAuthentication.Custom) {
                var schemaRef = GetCustomAuthenticationSchemaRef();
                if (schemaRef == null)
                    return false;

                // GetCustomAuthenticationSchema returns an empty string, not null, when the ref or
                // schema is missing, so both empty and null results fail this check.
                if (string.IsNullOrEmpty(GetCustomAuthenticationSchema(schemaRef)))
                    return false;
            }

            return true;
        }

        void Initialize() {
            if (service.HeaderAuthentication == HeaderAuthentication.Custom) {
                customAuthenticationSchemaRef = GetCustomAuthenticationSchemaRef();
                customAuthenticationSchema = GetCustomAuthenticationSchema(customAuthenticationSchemaRef);
            }
        }

        public string GetWsdlResult() {
            if (!IsValid())
                return string.Empty;

            Initialize();
            SetNamespaces();
            XmlElementUtil.document = document;
            XmlElementUtil.namespaces = namespaces;
            // Creating on the document itself appends the definitions element as the document
            // root.
            definitions = document.Create("wsdl:definitions");

            // Order matters: definitions carries the namespace declarations, and the messages
            // reference the element names written by WriteTypes.
            WriteDefinitions();
            WriteTypes();
            WriteMessages();
            WritePortTypes();
            WriteBindings();
            WriteServices();

            // IndentedXml reparses the serialized XML, indents it and prepends an XML declaration.
            return document.OuterXml.IndentedXml();
        }

        public string GetXsdResult() {
            if (!IsValid())
                return string.Empty;

            Initialize();
            SetNamespaces();
            var xsdDocument = new XmlDocument();
            // Redirects the static helper to the XSD document. GetWsdlResult points it back to
            // this builder's document before writing.
            XmlElementUtil.document = xsdDocument;
            XmlElementUtil.namespaces = namespaces;
            // The schema element becomes the root of the separate XSD document; no authentication
            // type is written in this mode.
            XmlElement parentElement = xsdDocument.Create("xsd:schema");

            WriteXsd(parentElement);

            return xsdDocument.OuterXml.IndentedXml();
        }

        /// <summary>
        /// AddNamespace overwrites existing entries, so repeated result calls re-register the same
        /// prefixes. "tns" always maps to the service's target namespace.
        /// </summary>
        void SetNamespaces() {
            namespaces.AddNamespace("wsdl", "http://schemas.xmlsoap.org/wsdl/");
            namespaces.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
            namespaces.AddNamespace("soap", "http://schemas.xmlsoap.org/wsdl/soap/");
            namespaces.AddNamespace("http", "http://schemas.xmlsoap.org/wsdl/http/");
            namespaces.AddNamespace("tns", service.TargetNamespace);
        }

        void WriteXsd(XmlElement parentElement) {
            if (parentElement == null)
                return;

            parentElement.Attribute("xmlns:xsd", namespaces["xsd"]);
            parentElement.Attribute("targetNamespace", service.TargetNamespace);

            foreach (var operation in service.Operations) {
                WriteInputParametersTypes(parentElement, operation);
                WriteResponseType(parentElement, operation);
            }
        }

        void WriteDefinitions() {
            definitions.Attribute("name", service.Name);
            definitions.Attribute("targetNamespace", service.TargetNamespace);

            definitions.Attribute("xmlns:wsdl", namespaces["wsdl"]);
            definitions.Attribute("xmlns:xsd", namespaces["xsd"]);
            definitions.Attribute("xmlns:soap", namespaces["soap"]);
            definitions.Attribute("xmlns:http", namespaces["http"]);
            definitions.Attribute("xmlns:tns", namespaces["tns"]);

            // The atns prefix is declared only if the custom schema root has a targetNamespace
            // attribute. Each early return skips just this last step.
            if (HeaderAuthentication.Custom == service.HeaderAuthentication) {
                var schema = GetHeaderSchema();
                if (schema == null)
                    return;

                if (schema.Attributes == null)
                    return;

                // Attributes are matched by name, so a prefixed attribute such as
                // "xs:targetNamespace" would not match.
                var namespaceAttr = schema.Attributes.Cast<XmlAttribute>().FirstOrDefault(attribute => attribute.Name == "targetNamespace");
                if (namespaceAttr == null)
                    return;

                definitions.Attribute("xmlns:atns", namespaceAttr.Value);
            }
        }

        void WriteTypes() {
            var types = definitions.Create("wsdl:types");
            mainSchemaElement = types.Create("xsd:schema").Attribute("targetNamespace", service.TargetNamespace);

            foreach (var operation in service.Operations) {
                WriteInputParametersTypes(mainSchemaElement, operation);
                WriteResponseType(mainSchemaElement, operation);
            }
            // A custom header schema becomes a second xsd:schema under wsdl:types, while
            // username/password goes into the main schema.
            WriteAuthenticationType(types);
        }

        /// <summary>
        /// Writes an element named after the operation, containing an anonymous complexType and
        /// sequence with one entry per parameter. A list becomes an element (minOccurs 0 if
        /// optional) whose inner sequence holds repeated object elements. An object becomes a
        /// complex element, and anything else a simple element.
        /// </summary>
        void WriteInputParametersTypes(XmlNode parentElement, PublishedOperation operation) {
            var wrapper = parentElement.Create("xsd:element").Attribute("name", operation.Name);
            var inputcollection = wrapper.CreateSequence();

            foreach (var parameter in operation.Parameters) {
                // The type comes from the operation's microflow, looked up by the parameter's
                // name.
                var dataType = MicroflowUtil.GetParameterType(operation.Microflow, parameter.ParameterId.Name);
                if (dataType.IsList) {
                    var inputElement = inputcollection.Create("xsd:element");
                    inputElement.Attribute("name", parameter.ElementName);
                    if (parameter.IsOptional) {
                        inputElement.Attribute("minOccurs", "0");
                    }

                    var listcollection = inputElement.CreateSequence();
                    new XsdComplexElement().BuildXsdAttribute(listcollection, parameter.ObjectElementName, dataType.Entity, true, parameter.Members);
                }
                else if (dataType.IsObject) {
                    new XsdComplexElement().BuildXsdAttribute(inputcollection, parameter.ElementName, dataType.Entity, false, parameter.Members);
                }
                else {
                    new XsdSimpleElement().BuildXsd(inputcollection, parameter.ElementName, parameter.IsOptional, dataType);
                }
            }
        }

        void WriteResponseType(XmlNode parentElement, PublishedOperation operation) {
            var microflow = operation.Microflow;
            var returnType = microflow.ReturnType;

            // For example, operation "GetOrder" yields "GetOrderResponse". A void return leaves
            // its sequence empty.
            var wrapper = parentElement.Create("xsd:element").Attribute("name", string.Format("{0}Response", operation.Name));
            var outputcollection = wrapper.CreateSequence();

            if (returnType.IsObject || returnType.IsList) {
                new XsdComplexElement().BuildXsdAttribute(outputcollection, operation.ReturnElementName, returnType.Entity, returnType.IsList, operation.ReturnMembers);
            }
            else if (!returnType.IsVoid) {
                new XsdSimpleElement().BuildXsd(outputcollection, operation.ReturnElementName, false, returnType);
            }
        }

        void WriteAuthenticationType(XmlNode typesElement) {
            var authentication = service.HeaderAuthentication;
            if (HeaderAuthentication.None == authentication)
                return;

            if (authentication == HeaderAuthentication.UsernamePassword) {
                // Both fields are typed xsd:string and live in the main schema, so the header part
                // refers to them as "tns:authentication".
                var element = mainSchemaElement.Create("xsd:element").Attribute("name", "authentication");
                var sequence = element.CreateSequence();
                sequence.Create("xsd:element").Attribute("name", "username").Attribute("type", "xsd:string");
                sequence.Create("xsd:element").Attribute("name", "password").Attribute("type", "xsd:string");
            }
            else if (authentication == HeaderAuthentication.Custom) {
                var headerSchemaNode = GetHeaderSchema();
                // GetHeaderSchema has already imported the node into this builder's document,
                // which AppendChild needs.
                if (headerSchemaNode != null)
                    typesElement.AppendChild(headerSchemaNode);
            }
        }

        void WriteMessages() {
            foreach (var operation in service.Operations) {
                // Each operation yields two messages, such as "GetOrderRequest" and
                // "GetOrderResponse". A "request_header" part comes first whenever any header
                // authentication is set.
                var request = definitions.Create("wsdl:message").Attribute("name", string.Format("{0}Request", operation.Name));
                if (service.HeaderAuthentication != HeaderAuthentication.None)
                    request.Create("wsdl:part").Attribute("name", "request_header").Attribute("element", GetRootElementName());
                request.Create("wsdl:part").Attribute("name", "parameters").Attribute("element", string.Format("tns:{0}", operation.Name));

                var response = definitions.Create("wsdl:message").Attribute("name", string.Format("{0}Response", operation.Name));
                response.Create("wsdl:part").Attribute("name", "result").Attribute("element", string.Format("tns:{0}Response", operation.Name));
            }
        }

        void WritePortTypes() {
            XmlElement portType = definitions.Create("wsdl:portType").Attribute("name", string.Format("{0}PortType", service.Name));

            foreach (var operation in service.Operations) {
                WriteOperations(portType, operation);
            }
        }

        void WriteOperations(XmlNode parentElement, PublishedOperation publishedOperation) {
            var operation = parentElement.Create("wsdl:operation").Attribute("name", publishedOperation.Name);
            // The documentation element is always written, even when its text is empty.
            operation.Create("wsdl:documentation").InnerText = publishedOperation.Documentation;
            operation.Create("wsdl:input").Attribute("message", string.Format("tns:{0}Request", publishedOperation.Name));
            operation.Create("wsdl:output").Attribute("message", string.Format("tns:{0}Response", publishedOperation.Name));
        }

        void WriteBindings() {
            XmlElement binding = definitions.Create("wsdl:binding");
            binding.Attribute("name", string.Format("{0}Soap", service.Name));
            binding.Attribute("type", string.Format("tns:{0}PortType", service.Name));
            var soapBinding = binding.Create("soap:binding");
            soapBinding.Attribute("style", "document");
            // Declares document-style SOAP bound to HTTP transport.
            soapBinding.Attribute("transport", "http://schemas.xmlsoap.org/soap/http");

            foreach (var operation in service.Operations) {
                WriteSoapActions(binding, operation);
            }
        }

        void WriteSoapActions(XmlNode parentElement, PublishedOperation operation) {
            var soapOperation = parentElement.Create("wsdl:operation").Attribute("name", operation.Name);
            // The namespace and operation name are joined with no separator, so "ns/" and
            // "GetOrder" give "ns/GetOrder".
            soapOperation.Create("soap:operation").Attribute("soapAction", string.Format("{0}{1}", service.TargetNamespace, operation.Name));
            var input = soapOperation.Create("wsdl:input");

            if (service.HeaderAuthentication != HeaderAuthentication.None) {
                // Points at the request_header part that WriteMessages adds to the matching
                // Request message under the same condition.
                var header = input.Create("soap:header");
                header.Attribute("message", string.Format("tns:{0}Request", operation.Name));
                header.Attribute("part", "request_header");
                header.Attribute("use", "literal");
            }

            input.Create("soap:body").Attribute("parts", "parameters").Attribute("use", "literal");
            var output = soapOperation.Create("wsdl:output");
            output.Create("soap:body").Attribute("use", "literal");
        }

        void WriteServices() {
            // Version 0 adds no suffix; version 2 adds "/2/soap1".
            var pathForSoap1 = service.VersionNumber == 0 ? "" : string.Format("/{0}/{1}", service.VersionNumber, "soap1");
            XmlElement serviceElement = definitions.Create("wsdl:service").Attribute("name", service.Name);
            var port = serviceElement.Create("wsdl:port").Attribute("name", service.Name+"Port");
            port.Attribute("binding", string.Format("tns:{0}Soap", service.Name));
            var address = port.Create("soap:address");
            // Concatenates the handler URL, service name and version suffix, so "h/", "Orders" and
            // version 2 give "h/Orders/2/soap1".
            address.Attribute("location", string.Format("{0}{1}{2}", webserviceHandlerUrl, service.Name, pathForSoap1));
        }

        
        /// <summary>
        /// Called only when header authentication is not None. The Custom branch relies on fields
        /// set by Initialize and keeps the local part after the last ':'. For example,
        /// "ns:AuthHeader" becomes "atns:AuthHeader" if the schema text contains "targetNamespace"
        /// anywhere, otherwise "AuthHeader".
        /// </summary>
        string GetRootElementName() {
            if (service.HeaderAuthentication == HeaderAuthentication.UsernamePassword)
                return "tns:authentication";

            var rootElement = customAuthenticationSchemaRef.XsdRootElementName.Split(':').Last();
            if (customAuthenticationSchema.Contains("targetNamespace"))
                return string.Format("atns:{0}", rootElement);

            return rootElement;
        }

        XmlNode GetHeaderSchema() {
            if (customAuthenticationSchema == null)
                return null;

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml fetches no external resources referenced by the schema
            // text.
            doc.XmlResolver = null;
            doc.LoadXml(customAuthenticationSchema);
            var root = doc.DocumentElement;
            if (root == null)
                return null;

            // A deep import copies the whole schema tree into this builder's document so it can be
            // appended under wsdl:types.
            var imported = document.ImportNode(root, true);
            return imported;
        }

        ImportMappingXmlSchemaRef GetCustomAuthenticationSchemaRef() {
            // A mapping that does not resolve gives null here, which IsValid treats as invalid.
            var mapping = service.ImportMappingId.ApplyResolve(service);

            if (mapping == null)
                return null;

            return mapping.SchemaRef as ImportMappingXmlSchemaRef;
        }

        string GetCustomAuthenticationSchema(ImportMappingXmlSchemaRef schemaRef) {
            if (schemaRef == null)
                return string.Empty;

            var xmlSchema = schemaRef.GetXmlSchema();
            if (xmlSchema == null)
                return string.Empty;

            // Uses the contents of the first stored entry; FirstOrDefault yields null when there
            // are none.
            return xmlSchema.DbSchemaContentss.Select(s => s.Contents).FirstOrDefault();
        }
    }

    public static class XmlElementUtil {
        /// <summary>
        /// ThreadStatic gives each thread its own copy, unset on a new thread until a builder
        /// constructor or result method assigns it.
        /// </summary>
        [ThreadStatic]
        public static XmlDocument document;
        [ThreadStatic]
        public static XmlNamespaces namespaces;

        /// <summary>
        /// Splits "prefix:name" at the colons and uses the first two parts, so "xsd:element" gives
        /// prefix "xsd" and name "element". A name with no colon throws.
        /// </summary>
        public static XmlElement Create(this XmlNode parent, string extendedName) {
            if (!extendedName.Contains(":")) {
                throw new Exception("Name does not contain ':'");
            }
            string[] parts = extendedName.Split(':');
            return Create(parent, parts[0], parts[1]);
        }

        static XmlElement Create(this XmlNode parent, string prefix, string name) {
            // The namespace URI is looked up by prefix; an unregistered prefix throws from the
            // dictionary lookup. The new element is appended to the parent and returned for
            // chaining.
            XmlElement element = document.CreateElement(prefix, name, namespaces[prefix]);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Returns the inner sequence, not the complexType, so callers add child elements directly.
        /// </summary>
        public static XmlElement CreateSequence(this XmlNode parent) {
            XmlElement complexType = parent.Create("xsd:complexType");
            XmlElement sequence = complexType.Create("xsd:sequence");
            return sequence;
        }

        /// <summary>
        /// Returns the same element so calls chain, for example
        /// Create(...).Attribute(...).Attribute(...).
        /// </summary>
        public static XmlElement Attribute(this XmlElement element, string name, string value) {
            element.SetAttribute(name, value);
            return element;
        }

        /// <summary>
        /// XDocument.ToString drops the declaration, so a UTF-8 declaration is prepended unless
        /// that exact text is already present.
        /// </summary>
        public static string IndentedXml(this string text) {
            var doc = System.Xml.Linq.XDocument.Parse(text);
            var xml = doc.ToString();
            if (!xml.Contains("<?xml version=\"1.0\" encoding=\"UTF-8\"?>")) {
                xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine + xml;
            }
            return xml;
        }
    }

    public class XmlNamespaces {
        readonly Dictionary<string, string> localToUri;

        public XmlNamespaces() {
            localToUri = new Dictionary<string, string>();
        }

        public void AddNamespace(string local, string uri) {
            // Re-adding a prefix replaces its URI rather than throwing.
            localToUri[local] = uri;
        }

        string GetUri(string local) {
            // An unknown prefix throws KeyNotFoundException.
            return localToUri[local];
        }

        public string this[string local] {
            get { return GetUri(local); }
        }
    }
}
