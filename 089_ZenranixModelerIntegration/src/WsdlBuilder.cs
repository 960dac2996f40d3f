/*
 * Builds a SOAP 1.1 document-style WSDL, or a standalone XSD, that describes a VersionedService's
 * operations, their parameters and results, and its header authentication. GetWsdlResult checks
 * the service and caches the custom authentication schema. It then fills one shared XmlDocument
 * section by section: definitions, types, messages, port type, binding and service. The sections
 * refer to each other by derived names such as Name + "Request", Name + "Response" and Name +
 * "PortType", so each writer must use the same naming as the others. XsdComplexElement and
 * XsdSimpleElement write the element schemas, and GetXsdResult reuses the same schema writers on a
 * separate document.
 */
using System;
using System.Xml;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Integration
{

	/// <summary>
	/// Utility class to build a wsdl file that describes the publish parameters.
	/// </summary>
	public class WsdlBuilder
	{

		#region Constructors and variables

		private readonly string webserviceHandlerUrl;
		private readonly VersionedService versionedService;
		private readonly XmlDocument document;
		/// <summary>
		/// Root wsdl:definitions element, set by GetWsdlResult before any Write method runs; each
		/// section is appended to it in call order.
		/// </summary>
		private System.Xml.XmlElement definitions;
		private readonly XmlNamespaces namespaces;
		/// <summary>
		/// Schema inside wsdl:types, set by WriteTypes; WriteAuthenticationType adds the
		/// username/password element to it, so it must exist first.
		/// </summary>
		private System.Xml.XmlElement mainSchemaElement;
		/// <summary>
		/// Custom header schema text, set by Initialize only for Custom authentication and
		/// otherwise null, in which case GetHeaderSchema returns null.
		/// </summary>
		private string customAuthenticationSchema;

		/// <summary>
		/// Creates a new WsdlBuilder given a VersionedService.
		/// </summary>
		public WsdlBuilder(string webserviceHandlerUrl, VersionedService service)
		{
			this.webserviceHandlerUrl = webserviceHandlerUrl;
			versionedService = service;
			namespaces = new XmlNamespaces();
			document = new XmlDocument();
		}

		#endregion Constructors and variables

		#region Public Methods

		/// <summary>
		/// A null service fails the first test through the null-conditional access, so the later
		/// checks can dereference it safely.
		/// </summary>
		private bool IsValid()
		{
			if (string.IsNullOrEmpty(versionedService?.Name))
			{
				return false;
			}
			if (string.IsNullOrEmpty(versionedService.TargetNamespace))
			{
				return false;
			}
			if (versionedService.HeaderAuthentication == HeaderAuthentication.Custom &&
				string.IsNullOrEmpty(versionedService.GetCustomAuthenticationSchema()))
			{
				return false;
			}
			return true;
		}

		private void Initialize()
		{
			if (versionedService.HeaderAuthentication == HeaderAuthentication.Custom)
			{
				customAuthenticationSchema = versionedService.GetCustomAuthenticationSchema();
			}
		}

		/// <summary> Builds a WSDL that describes the PublishedService. </summary>
		public string GetWsdlResult()
		{
			if (!IsValid())
			{
				return string.Empty;
			}
			Initialize();
			// This becomes the shared document's root element, so a second call on the same
			// instance would add a second root, which XmlDocument rejects.
			definitions = document.Create(WsdlNamespaces.Wsdl, "definitions");
			// These calls append the children of definitions in WSDL 1.1 order: types, messages,
			// portType, binding, service.
			WriteDefinitions();
			WriteTypes();
			WriteMessages();
			WritePortTypes();
			WriteBindings();
			WriteServices();
			// OuterXml has no indentation; IndentedXml formats it and adds a UTF-8 declaration.
			return document.OuterXml.IndentedXml();
		}

		/// <summary> Builds an XSD that describes the PublishedService operations. </summary>
		public string GetXsdResult()
		{
			if (!IsValid())
			{
				return string.Empty;
			}
			Initialize();
			// A separate document is used, so this can run any number of times, independently of
			// GetWsdlResult.
			var xsdDocument = new XmlDocument();
			var schemaElement = xsdDocument.Create(WsdlNamespaces.Xsd, "schema");
			WriteXsd(schemaElement);
			return xsdDocument.OuterXml.IndentedXml();
		}

		#endregion Public Methods

		private void WriteXsd(System.Xml.XmlElement parentElement)
		{
			if (parentElement == null)
			{
				return;
			}
			parentElement.DeclareNamespace(WsdlNamespaces.Xsd);
			parentElement.DeclareTargetNamespace(versionedService.TargetNamespace);
			foreach (var operation in versionedService.Operations)
			{
				WriteInputParametersTypes(parentElement, operation);
				WriteResponseType(parentElement, operation);
			}
		}

		#region Definitions

		/// <summary> Writes definitions element. </summary>
		private void WriteDefinitions()
		{
			definitions.Attribute("name", versionedService.Name);
			definitions.DeclareTargetNamespace(versionedService.TargetNamespace);
			definitions.DeclareNamespace(WsdlNamespaces.Wsdl);
			definitions.DeclareNamespace(WsdlNamespaces.Xsd);
			definitions.DeclareNamespace(WsdlNamespaces.Soap);
			definitions.DeclareNamespace(WsdlNamespaces.Http);
			// Binds the tns prefix to the target namespace, which every "tns:" reference in
			// messages, port type and binding depends on.
			definitions.Attribute("xmlns:tns", versionedService.TargetNamespace);
			if (HeaderAuthentication.Custom != versionedService.HeaderAuthentication)
			{
				return;
			}
			var headerSchema = GetHeaderSchema();
			var targetNamespace = headerSchema?.Attributes?.Cast<XmlAttribute>()
				.FirstOrDefault(attribute => attribute.Name == "targetNamespace");
			if (targetNamespace == null)
			{
				return;
			}
			// Declares atns for the header schema's namespace, matching the "atns:" prefix that
			// GetRootElementName uses; a schema without a targetNamespace attribute gets no atns
			// declaration.
			definitions.Attribute("xmlns:atns", targetNamespace.Value);
		}

		#endregion Definitions

		#region Messages

		/// <summary>Writes types element.</summary>
		private void WriteTypes()
		{
			var typesElement = definitions.Create(WsdlNamespaces.Wsdl, "types");
			mainSchemaElement = typesElement.Create(WsdlNamespaces.Xsd, "schema")
				.DeclareTargetNamespace(versionedService.TargetNamespace);
			foreach (var operation in versionedService.Operations)
			{
				WriteInputParametersTypes(mainSchemaElement, operation);
				WriteResponseType(mainSchemaElement, operation);
			}
			WriteAuthenticationType(typesElement);
		}

		/// <summary>Writes input parameters types element.</summary>
		private void WriteInputParametersTypes(XmlNode parentElement, PublishedOperation operation)
		{
			var sequence = parentElement.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", operation.Name)
				.CreateSequence();
			foreach (var parameter in operation.Parameters)
			{
				DataType parameterDataType = parameter.Type;
				// A list gets a wrapper element named by EntityExposedName that carries the
				// optional and nillable flags, with the item element named by
				// EntityExposedItemName inside it. Passing isList true makes the item repeatable
				// with minOccurs 0 and maxOccurs unbounded. For a list Orders of Order this gives
				// Orders/complexType/sequence/Order.
				if (parameterDataType.IsList)
				{
					var element = sequence.Create(WsdlNamespaces.Xsd, "element")
						.Attribute("name", parameter.EntityExposedName);
					if (parameter.IsOptional)
					{
						element.Attribute("minOccurs", "0");
					}
					if (parameter.IsNillable)
					{
						element.Attribute("nillable", "true");
					}
					var entry = element.CreateSequence();
					var complexType = new XsdComplexElement();
					complexType.BuildXsdAttribute(
						entry,
						parameter.EntityExposedItemName,
						parameterDataType.EntityId.Resolve(versionedService),
						parameterDataType.IsList, false, false,
						parameter.DataEntity.ChildMembers,
						versionedService.OptimizedXml);
				}
				else if (parameterDataType.IsObject)
				{
					var xsdElement = new XsdComplexElement();
					xsdElement.BuildXsdAttribute(
						sequence,
						parameter.EntityExposedName,
						parameterDataType.EntityId.Resolve(versionedService),
						false, // Lists are handled in separate branch
						parameter.IsOptional, // XML optionality
						parameter.IsNillable,
						parameter.DataEntity.ChildMembers,
						versionedService.OptimizedXml);
				}
				else
				{
					// No length is passed, so a string parameter becomes plain xsd:string with no
					// maxLength.
					var simpleElement = new XsdSimpleElement();
					simpleElement.BuildXsd(
						versionedService,
						sequence,
						parameter.EntityExposedName,
						parameter.IsOptional,
						parameter.IsNillable,
						parameterDataType);
				}
			}
		}

		/// <summary>
		///  Writes Response type element (request wrapper) i.e. Element with name OperationName + "Response"
		/// </summary>
		private void WriteResponseType(XmlNode parentElement, PublishedOperation operation)
		{
			DataType type = operation.ReturnType;
			var element = parentElement.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", operation.Name + "Response");
			// The sequence is created before the type checks, so a void operation still gets the
			// response element with an empty complexType/sequence.
			var sequence = element.CreateSequence();
			// Object or list
			if (type.IsObject || type.IsList)
			{
				var complexType = new XsdComplexElement();
				complexType.BuildXsdAttribute(
					sequence,
					operation.EntityExposedName,
					type.EntityId.Resolve(versionedService),
					type.IsList,
					operation.ReturnTypeIsOptional,
					operation.ReturnTypeIsNillable,
					operation.DataEntity.ChildMembers,
					versionedService.OptimizedXml);
				return;
			}
			// Primitive
			if (!type.IsVoid)
			{
				var simpleElement = new XsdSimpleElement();
				simpleElement.BuildXsd(versionedService,
					sequence,
					operation.EntityExposedName,
					operation.ReturnTypeIsOptional,
					operation.ReturnTypeIsNillable,
					type);
			}
		}

		/// <summary>Writes Authentication Schema type.</summary>
		private void WriteAuthenticationType(XmlNode typesElement)
		{
			if (versionedService.HeaderAuthentication == HeaderAuthentication.None)
			{
				return;
			}
			if (versionedService.HeaderAuthentication == HeaderAuthentication.UsernamePassword)
			{
				// GetRootElementName refers to this element as tns:authentication in the
				// request_header part.
				var sequence = mainSchemaElement.Create(WsdlNamespaces.Xsd, "element")
					.Attribute("name", "authentication")
					.CreateSequence();
				sequence.Create(WsdlNamespaces.Xsd, "element")
					.Attribute("name", "username")
					.Attribute("type", WsdlNamespaces.Xsd.Prefix + ":string");
				sequence.Create(WsdlNamespaces.Xsd, "element")
					.Attribute("name", "password")
					.Attribute("type", WsdlNamespaces.Xsd.Prefix + ":string");
			}
			else if (versionedService.HeaderAuthentication == HeaderAuthentication.Custom)
			{
				var headerSchema = GetHeaderSchema();
				if (headerSchema != null)
				{
					typesElement.AppendChild(headerSchema);
				}
			}
		}

		/// <summary>
		/// For each operation this writes a request message and a response message with one result
		/// part. The request message gets a request_header part only when authentication is used.
		/// The names match those used in WriteOperations and WriteSoapActions.
		/// </summary>
		private void WriteMessages()
		{
			foreach (var operation in versionedService.Operations)
			{
				var requestMessagesElement = definitions.Create(WsdlNamespaces.Wsdl, "message")
					.Attribute("name", operation.Name + "Request");

				if (versionedService.HeaderAuthentication != HeaderAuthentication.None)
				{
					requestMessagesElement.Create(WsdlNamespaces.Wsdl, "part")
						.Attribute("name", "request_header")
						.Attribute("element", GetRootElementName());
				}
				requestMessagesElement.Create(WsdlNamespaces.Wsdl, "part")
					.Attribute("name", "parameters")
					.Attribute("element", "tns:" + operation.Name);

				definitions.Create(WsdlNamespaces.Wsdl, "message")
					.Attribute("name", operation.Name + "Response")
					.Create(WsdlNamespaces.Wsdl, "part")
					.Attribute("name", "result")
					.Attribute("element", "tns:" + operation.Name + "Response");
			}
		}

		#endregion Messages

		#region PortTypes

		/// <summary>Writes portTypes element.</summary>
		private void WritePortTypes()
		{
			var portTypeElement = definitions.Create(WsdlNamespaces.Wsdl, "portType")
				.Attribute("name", versionedService.Name + "PortType");
			foreach (var operation in versionedService.Operations)
			{
				WriteOperations(portTypeElement, operation);
			}
		}

		/// <summary>Writes operation element.</summary>
		private void WriteOperations(XmlNode parentElement, PublishedOperation publishedOperation)
		{
			var operationElement = parentElement.Create(WsdlNamespaces.Wsdl, "operation")
				.Attribute("name", publishedOperation.Name);
			operationElement.Create(WsdlNamespaces.Wsdl, "documentation")
				.InnerText = publishedOperation.Documentation;
			operationElement.Create(WsdlNamespaces.Wsdl, "input")
				.Attribute("message", "tns:" + publishedOperation.Name + "Request");
			operationElement.Create(WsdlNamespaces.Wsdl, "output")
				.Attribute("message", "tns:" + publishedOperation.Name + "Response");
		}

		#endregion PortTypes

		#region Bindings

		/// <summary>Writes bindings element.</summary>
		private void WriteBindings()
		{
			var bindingElement = definitions.Create(WsdlNamespaces.Wsdl, "binding")
				.Attribute("name", versionedService.Name + "Soap")
				.Attribute("type", "tns:" + versionedService.Name + "PortType");
			var soapBinding = bindingElement.Create(WsdlNamespaces.Soap, "binding")
				.Attribute("style", "document")
				.Attribute("transport", "http://schemas.xmlsoap.org/soap/http");

			foreach (var operation in versionedService.Operations)
			{
				WriteSoapActions(bindingElement, operation);
			}
		}

		/// <summary>Writes Soap actions.</summary>
		private void WriteSoapActions(XmlNode parentElement, PublishedOperation operation)
		{
			var versionElement = parentElement.Create(WsdlNamespaces.Wsdl, "operation")
				.Attribute("name", operation.Name);
			// The target namespace and operation name are joined with nothing between them; for
			// example, urn:orders/ and GetOrders give urn:orders/GetOrders.
			versionElement.Create(WsdlNamespaces.Soap, "operation")
				.Attribute("soapAction", versionedService.TargetNamespace + operation.Name);
			var inputElement = versionElement.Create(WsdlNamespaces.Wsdl, "input");
			// The header binds the request_header part that WriteMessages adds under the same
			// condition. The body is limited to the parameters part, so the header part is not
			// also sent in the body.
			if (versionedService.HeaderAuthentication != HeaderAuthentication.None)
			{
				var header = inputElement.Create(WsdlNamespaces.Soap, "header")
					.Attribute("message", "tns:" + operation.Name + "Request")
					.Attribute("part", "request_header")
					.Attribute("use", "literal");
			}
			inputElement.Create(WsdlNamespaces.Soap, "body")
				.Attribute("parts", "parameters")
				.Attribute("use", "literal");
			versionElement.Create(WsdlNamespaces.Wsdl, "output")
				.Create(WsdlNamespaces.Soap, "body")
				.Attribute("use", "literal");
		}

		#endregion Bindings

		#region Services

		/// <summary>Writes all services.</summary>
		private void WriteServices()
		{
			// Version 0 gives no suffix; otherwise the suffix is /version/soap1, so version 2
			// gives /2/soap1.
			var path = versionedService.VersionNumber != 0 ? $"/{versionedService.VersionNumber}/{"soap1"}" : "";

			var serviceElement = definitions.Create(WsdlNamespaces.Wsdl, "service")
				.Attribute("name", versionedService.Name);
			var portElement = serviceElement.Create(WsdlNamespaces.Wsdl, "port")
				.Attribute("name", versionedService.Name + "Port")
				.Attribute("binding", "tns:" + versionedService.Name + "Soap");
			// No separator is added between the parts; for example, handler H, service Orders and
			// version 2 give H + "Orders/2/soap1".
			portElement.Create(WsdlNamespaces.Soap, "address")
				.Attribute("location", webserviceHandlerUrl + versionedService.Name + path);
		}

		#endregion Services

		private string GetRootElementName()
		{
			if (versionedService.HeaderAuthentication == HeaderAuthentication.UsernamePassword)
			{
				return "tns:authentication";
			}
			string localName = XmlSchemaUtil.GetLocalName(versionedService.GetCustomAuthenticationSchemaRootElementName());
			// The atns prefix is used when the schema text contains targetNamespace anywhere,
			// pairing with the atns declaration that WriteDefinitions adds from the schema's
			// targetNamespace attribute.
			return customAuthenticationSchema.Contains("targetNamespace") ? "atns:" + localName : localName;
		}

		/// <summary>
		/// Each call parses the custom schema again and imports its root element, with all
		/// descendants, into the builder's document, because AppendChild refuses nodes owned by
		/// another document. Malformed schema text makes LoadXml throw an XmlException.
		/// </summary>
		private XmlNode GetHeaderSchema()
		{
			if (customAuthenticationSchema == null)
			{
				return null;
			}
			var document = new XmlDocument();
			document.LoadXml(customAuthenticationSchema);
			var xmlElement = document.DocumentElement;
			if (xmlElement != null)
			{
				return this.document.ImportNode(xmlElement, true);
			}
			return null;
		}
	}
}
