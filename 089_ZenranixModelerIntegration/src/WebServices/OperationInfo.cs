using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Web.Services.Description;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Operation = System.Web.Services.Description.Operation;
using System.ComponentModel;

namespace Zenranix.Modeler.Integration.WebServices
{
	/// <summary>
	/// Describes a single operation from the WSDL contract. Contains
	/// all information necessary to create a microflow from this operation and
	/// deserialize the results.
	/// </summary>
	[ModelClass("WebServices", "OperationInfo")]
	public class OperationInfo : DocumentObject<ServiceInfo>
	{
		private string name;
		private string documentation;
		private string soapAction;

		private RpcOperationElement requestHeaderRpcElement;
		private RpcOperationElement requestBodyRpcElement;
		private RpcOperationElement responseBodyRpcElement;

		private string requestHeaderElementName;
		private bool requestHeaderEncoded;
		private PartEncoding requestHeaderPartEncoding;
		private string requestBodyElementName;
		private bool requestBodyEncoded;
		private readonly List<PartEncoding> requestBodyPartEncodings;
		private string responseBodyElementName;

		internal OperationInfo(ServiceInfo serviceInfo): base(serviceInfo)
		{
			name = "";
			documentation = "";
			soapAction = "";

			requestHeaderRpcElement = new RpcOperationElement(this, "");
			requestBodyRpcElement = new RpcOperationElement(this, "");
			responseBodyRpcElement = new RpcOperationElement(this, "");

			requestHeaderElementName = "";
			requestHeaderEncoded = false;
			requestHeaderPartEncoding = null;
			requestBodyElementName = "";
			requestBodyEncoded = false;
			responseBodyElementName = "";

			requestBodyPartEncodings = new List<PartEncoding>();
		}

		/// <summary>
		/// Create a new OperationInfo object for a given operation using a
		/// supplied binding.
		/// </summary>
		/// <param name="container">The service to which the new object belongs</param>
		/// <param name="operation">An operation returned from the WSDL contract</param>
		/// <param name="binding">The binding to use when 'executing' the operation</param>
		/// <param name="defaultStyle">The default SOAP style to use if the binding does not specify one</param>
		public static OperationInfo Create(ServiceInfo container, ServiceDescriptionCollection sdCollection, Operation operation, Binding binding, SoapStyle defaultStyle,
										   WsdlImports imports, List<string> problems)
		{
			// Null is returned when any unsupported part is found. The reasons are appended to
			// problems.
			OperationInfo result = new OperationInfo(container);
			if (result.BuildContents(sdCollection, operation, binding, defaultStyle, imports, problems))
				return result;
			return null;
		}

		/// <summary>
		/// Get the name of the operation.
		/// </summary>
		[ModelProperty("Name", RetentionType.Save)]
		public string Name
		{
			get { return name; }
			internal set { name = value; }
		}

		/// <summary>
		/// Get the documentation of the operation.
		/// </summary>
		[ModelProperty("Documentation", RetentionType.Canonical)]
		public string Documentation
		{
			get { return documentation; }
			internal set { documentation = value; }
		}

		/// <summary>
		/// Get the SOAP action of the operation.
		/// </summary>
		[ModelProperty("SoapAction", RetentionType.Save)]
		public string SoapAction
		{
			get { return soapAction; }
			internal set { soapAction = value; }
		}


		/// <summary>
		/// Specification of HTTP SOAP request header element for this operation (if this operation is of SOAP RPC style).
		/// </summary>
		[ModelProperty("RequestHeaderRpcElement", RetentionType.Save)]
		internal RpcOperationElement RequestHeaderRpcElement
		{
			get { return requestHeaderRpcElement; }
			set { requestHeaderRpcElement = value; }
		}

		/// <summary>
		/// Specification of HTTP SOAP request body element for this operation (if this operation is of SOAP RPC style).
		/// </summary>
		[ModelProperty("RequestBodyRpcElement", RetentionType.Save)]
		internal RpcOperationElement RequestBodyRpcElement
		{
			get { return requestBodyRpcElement; }
			set { requestBodyRpcElement = value; }
		}

		/// <summary>
		/// Specification of HTTP SOAP result element for this operation (if this operation is of SOAP RPC style).
		/// </summary>
		[ModelProperty("ResponseBodyRpcElement", RetentionType.Save)]
		internal RpcOperationElement ResponseBodyRpcElement
		{
			get { return responseBodyRpcElement; }
			set { responseBodyRpcElement = value; }
		}
		
		/// <summary>
		/// The HTTP SOAP element representing the operation's request header.
		/// </summary>
		public Element RequestHeaderElement
		{
			get
			{
				SchemaElement requestHeaderElement = GetRequestHeaderElement();
				if (requestHeaderElement != null)
					return new Element(requestHeaderElement, false);
				return null;
			}
		}

		/// <summary>
		/// Get or set the name of the XML element representing the single parameter passed in one of the header parts (optional).
		/// </summary>
		[ModelProperty("RequestHeaderElementName", RetentionType.Save)]
		public string RequestHeaderElementName
		{
			get { return requestHeaderElementName; }
			set { requestHeaderElementName = value; }
		}

		/// <summary>
		/// Whether or not the request header is encoded.
		/// </summary>
		[ModelProperty("RequestHeaderEncoded", RetentionType.Save)]
		public bool RequestHeaderEncoded
		{
			get { return requestHeaderEncoded; }
			internal set { requestHeaderEncoded = value; }
		}

		/// <summary>
		/// Get or set the encoding state of the requestHeader part.
		/// </summary>
		[ModelProperty("RequestHeaderPartEncoding", RetentionType.Save)]
		public PartEncoding RequestHeaderPartEncoding
		{
			get { return requestHeaderPartEncoding; }
			internal set { requestHeaderPartEncoding = value; }
		}

		/// <summary>
		/// The HTTP SOAP element representing the operation's request body.
		/// </summary>
		public Element RequestBodyElement
		{
			get
			{
				SchemaElement requestBodyElement = GetRequestBodySchemaElement();
				if (requestBodyElement != null)
					return new Element(requestBodyElement, false);
				return null;
			}
		}


		/// <summary>
		/// Get the return type classification of an operation.
		/// </summary>
		/// <param name="operation">(Nullable)</param>
		public static ResultKindEnum GetResultKind(OperationInfo operation)
		{
			// Void means no usable response element, which covers both a one-way operation and an
			// empty document-style output.
			if (operation == null)
				return ResultKindEnum.Unknown;
			if (operation.ResponseElement == null)
				return ResultKindEnum.Void;
			if (operation.HasPrimitiveReturnType)
				return ResultKindEnum.Primitive;
			return ResultKindEnum.Complex;
		}


		/// <summary>
		/// Get or set the name of the XML element representing the single parameter passed in one of the request body parts (optional).
		/// </summary>
		[ModelProperty("RequestBodyElementName", RetentionType.Save)]
		public string RequestBodyElementName
		{
			get { return requestBodyElementName; }
			internal set { requestBodyElementName = value; }
		}

		/// <summary>
		/// Whether or not the request body is encoded.
		/// </summary>
		[ModelProperty("RequestBodyEncoded", RetentionType.Save)]
		public bool RequestBodyEncoded
		{
			get { return requestBodyEncoded; }
			internal set { requestBodyEncoded = value; }
		}

		/// <summary>
		/// Get or set the encoding state of the requestBody parts. This is a list with the same node count as parts in the binding.
		/// </summary>
		[ModelProperty("RequestBodyPartEncodings", RetentionType.Save)]
		internal List<PartEncoding> DbRequestBodyPartEncodings
		{
			get { return requestBodyPartEncodings; }
		}

		/// <summary>
		/// Get or set the name of the XML element representing the operation result (optional).
		/// </summary>
		[ModelProperty("ResponseBodyElementName", RetentionType.Save)]
		internal string ResponseBodyElementName
		{
			get { return responseBodyElementName; }
			set { responseBodyElementName = value; }
		}


		private Element ResponseBodyElement
		{
			get
			{
				SchemaElement retValues = GetResponseBodySchemaElement();
				if (retValues != null)
					return new Element(retValues, true);
				return null;
			}
		}

		// Wrapper element .. 
		private Element responseElement;

		/// <summary>
		/// The SOAP result element specified in this operation's WSDL derived from the response body element.
		/// </summary>
		public Element ResponseElement
		{
			get
			{
				if (responseElement != null)
					return responseElement;
				Element result = ResponseBodyElement;
				if (result == null)
					return null;
				List<Element> convertedObj = new List<Element>();
				// Unwrap the response only when it reduces to exactly one value element. Zero or
				// several value elements, a repeated element, or a disallowed extension keep the
				// whole response wrapper as the result. The unwrapped or wrapped result is cached
				// after the first call.
				if (CollectValueElements(result, convertedObj, new List<XmlQualifiedName>()) && convertedObj.Count == 1)
					responseElement = convertedObj[0];
				else
					responseElement = result;
				return responseElement;
			}
		}

		// Only applicable for RPC-Literal web services. This is the result element of the
		// operation containing only a single value or structure. Not applicable to document-literal or document-literal-wrapped style web
		// services.
		private bool HasPrimitiveReturnType
		{
			// A value-typed result arises when the response unwraps to a single value element in
			// ResponseElement.
			get { return ResponseElement != null && ResponseElement.IsValueType; }
		}

		[ModelProperty("PrimitiveReturnPath", RetentionType.Derived)]
		protected ElementPath PrimitiveReturnPath
		{
			get
			{
				// An empty path is returned when the result is not a single primitive.
				if (HasPrimitiveReturnType)
					return ResponseElement.Path;
				return new ElementPath();
			}
		}


		/// <summary>
		/// The primitive return type of the operation if the response body contains one simple value element.
		/// </summary>
		[ModelProperty("PrimitiveReturnType", RetentionType.Derived)]
		public DataType RuntimeReturnType
		{
			get
			{
				return PrimitiveReturnType;
			}
		}

		/// <summary>
		/// The primitive return type of the operation if the response body contains one simple value element.
		/// </summary>
		public DataType PrimitiveReturnType
		{
			get
			{
				if (!HasPrimitiveReturnType)
					return DataType.Unknown;
				return XmlSchemaUtil.ToDataType(ResponseElement.XmlPrimitiveType);
			}
		}

		
		private bool BuildContents(ServiceDescriptionCollection sdCollection, Operation operation, Binding binding, SoapStyle defaultStyle,
								   WsdlImports imports, List<string> problems)
		{
			name = operation.Name;
			documentation = operation.Documentation;

			OperationBinding operationBinding = FindOperationBinding(binding, operation.Name);
			if (operationBinding == null)
			{
				AddProblem(problems, "Missing operation binding.");
				return false;
			}

			SoapOperationBinding soapOp = null;
			// When several SOAP operation bindings are present, the last one wins.
			foreach (object obj in operationBinding.Extensions)
				if (obj is SoapOperationBinding)
					soapOp = (SoapOperationBinding)obj;
			if (soapOp == null)
			{
				AddProblem(problems, "Missing SOAP operation binding.");
				return false;
			}

			soapAction = soapOp.SoapAction;

			SoapStyle soapStyle;
			switch (soapOp.Style)
			{
				case SoapBindingStyle.Document:
					soapStyle = SoapStyle.Document;
					break;
				case SoapBindingStyle.Rpc:
					soapStyle = SoapStyle.Rpc;
					break;
				// A style absent from the operation binding falls back to the binding-level
				// default passed in by the caller.
				default:
					soapStyle = defaultStyle;
					break;
			}
			
			Message inputMessage;
			Message outputMessage;

			// A missing output message does not fail here. It fails later only if the binding
			// declares an output, where it would be passed on as null.
			if (!LookUpInputAndOutputMessages(sdCollection, operation, problems, out outputMessage, out inputMessage))
				return false;
			
			bool foundInputBody = false;
			bool foundInputHeader = false;
			string[] inputBodyPartNames = null;
			XmlQualifiedName headerMessageName = null;
			string headerPartName = null;
			// For both body and header, the last matching extension wins. Only one header binding
			// is kept.
			foreach (object obj in operationBinding.Input.Extensions)
			{
				if (obj is SoapBodyBinding)
				{
					SoapBodyBinding body = (SoapBodyBinding) obj;
					inputBodyPartNames = body.Parts;
					requestBodyEncoded = body.Use == SoapBindingUse.Encoded;
					foundInputBody = true;
				}
				else if (obj is SoapHeaderBinding)
				{
					SoapHeaderBinding headerBinding = (SoapHeaderBinding) obj;
					headerMessageName = headerBinding.Message;
					headerPartName = headerBinding.Part;
					requestHeaderEncoded = headerBinding.Use == SoapBindingUse.Encoded;
					foundInputHeader = true;
				}
			}
			if (!foundInputBody)
			{
				AddProblem(problems, "No SOAP body found in the input message binding.");
				return false;
			}

			if (foundInputHeader)
			{
				Message headerMessage = ServiceDescriptionCollectionUtil.FindMessage(sdCollection, headerMessageName);
				if (headerMessage == null)
				{
					AddProblem(problems, "Message '{0}' specified in SOAP header was not found.", headerMessageName.Name);
					return false;
				}
				
				MessagePart headerPart = headerMessage.Parts[headerPartName];
				if (headerPart == null)
				{
					AddProblem(problems, "Part '{0}' was not found in message '{1}'.", headerPartName, headerMessageName.Name);
					return false;
				}
				
				if (!BuildHeader(headerPart, soapStyle, imports, problems))
					return false;
			}

			if (!BuildBody(inputMessage, soapStyle, inputBodyPartNames, imports, problems))
				return false;

			// One-way operations have no output binding, so no return type is built and the
			// response stays empty.
			if (operationBinding.Output != null)
			{
				bool foundOutputBody = false;
				// Starts as an empty array rather than null. The output body normally assigns its
				// own Parts value, which may be null and then means all parts.
				string[] outputBodyParts = new string[0];
				foreach (object obj in operationBinding.Output.Extensions)
				{
					if (obj is SoapBodyBinding)
					{
						SoapBodyBinding body = (SoapBodyBinding)obj;
						outputBodyParts = body.Parts;
						foundOutputBody = true;
					}
				}
				if (!foundOutputBody)
				{
					AddProblem(problems, "No SOAP body found in the output message binding.");
					return false;
				}

				// Build return type based on output message

				if (!BuildReturnType(outputMessage, soapStyle, outputBodyParts, imports, problems))
					return false;
			}

			return true;
		}

		private bool LookUpInputAndOutputMessages(ServiceDescriptionCollection sdCollection, Operation operation, 
		                                          List<string> problems, out Message outputMessage, out Message inputMessage)
		{
			inputMessage = null;
			outputMessage = null;

			foreach (OperationMessage message in operation.Messages)
			{
				if (message is OperationInput)
					inputMessage = ServiceDescriptionCollectionUtil.FindMessage(sdCollection, message.Message);
				else if (message is OperationOutput)
					outputMessage = ServiceDescriptionCollectionUtil.FindMessage(sdCollection, message.Message);
			}

			if (inputMessage == null)
			{
				AddProblem(problems, "No input message found.");
				return false;
			}
			return true;
		}

		private OperationBinding FindOperationBinding(Binding binding, string operationName)
		{
			foreach (OperationBinding opBinding in binding.Operations)
				if (opBinding.Name == operationName)
					return opBinding;
			return null;
		}

		private bool BuildHeader(MessagePart headerPart, SoapStyle soapStyle, WsdlImports imports, List<string> problems)
		{
			if (!MessagePartsToElement(ListUtil.New(headerPart), soapStyle, false, RequestHeaderRpcElement,
			                           out requestHeaderElementName,
			                           headerPart.Message.Name,
			                           imports, problems))
				return false;

			// The header's encoding is built from the part's type name. For a part that references
			// an element, that type name is expected to be empty.
			requestHeaderPartEncoding = new PartEncoding(this, headerPart.Name, headerPart.Type.ToString());

			return true;
		}

		private bool BuildBody(Message message, SoapStyle soapStyle, IEnumerable<string> bodyPartNames, WsdlImports imports, List<string> problems)
		{
			List<MessagePart> bodyParts = ResolvePartNames(message, bodyPartNames);
			if (!MessagePartsToElement(bodyParts, soapStyle,
									   false, RequestBodyRpcElement,
			                           out requestBodyElementName, message.Name,
			                           imports, problems))
				return false;

			// One encoding entry is added per resolved body part, in the same order, so the list
			// count matches the binding's part count.
			foreach (MessagePart part in bodyParts)
				requestBodyPartEncodings.Add(new PartEncoding(this, part.Name, part.Type.ToString()));

			return true;
		}

		private bool BuildReturnType(Message message, SoapStyle soapStyle, IEnumerable<string> bodyPartNames, WsdlImports imports, List<string> problems)
		{
			List<MessagePart> bodyParts = ResolvePartNames(message, bodyPartNames);
			if (!MessagePartsToElement(bodyParts, soapStyle,
									   true, ResponseBodyRpcElement,
			                           out responseBodyElementName,
			                           message.Name, imports, problems))
				return false;

			return true;
		}

		private List<MessagePart> ResolvePartNames(Message message, IEnumerable<string> partNames)
		{
			List<MessagePart> result = new List<MessagePart>();
			// A null parts list on a body binding means every part of the message is used, in
			// message order. Names that are listed but missing from the message add null entries.
			if (partNames == null)
				foreach (MessagePart part in message.Parts)
					result.Add(part);
			else
				foreach (string partName in partNames)
					result.Add(message.Parts[partName]);

			return result;
		}

		private bool MessagePartsToElement(IList<MessagePart> parts, SoapStyle soapStyle,
			bool isResponse, RpcOperationElement rpcElement,
			out string resultElementName, string messageName, WsdlImports imports, List<string> problems)
		{
			if (parts.Contains(null))
			{
				resultElementName = null;
				AddProblem(problems, "A part listed in the SOAP body binding was not found in message '{0}'.", messageName);
				return false;
			}
			switch (soapStyle)
			{
				case SoapStyle.Rpc:
					// RPC style names the wrapper after the operation, qualified by the service's
					// target namespace, with "Response" added on the output side. For example,
					// namespace "urn:calc" and operation "Add" give "urn:calc:Add" for the request
					// and "urn:calc:AddResponse" for the response. Setting rpcElement.Name makes
					// the Get...SchemaElement methods build the element from the RPC parts instead
					// of looking it up in the schema.
					resultElementName = this.Container.Container.TargetNamespace + ":" + Name + (isResponse ? "Response" : "");
					rpcElement.Name = resultElementName;
					foreach (MessagePart part in parts)
					{
						RpcMessagePartElement rpcPart = new RpcMessagePartElement(rpcElement, part.Name);
						if (part.Element != null && !part.Element.IsEmpty)
						{
							if (imports.FindElement(part.Element) == null)
							{
								AddProblem(problems, "Element '{0}' in message part '{1}' of message '{2}' was not found.",
										   part.Element.Name, part.Name, messageName);
								return false;
							}
							rpcPart.ElementName = part.Element.ToString();
						}
						else
						{
							// A part typed with a built-in XSD type needs no import. Any other
							// type must be found in the imported schemas, or the operation is
							// rejected.
							if (XmlSchemaUtil.FromBuiltInXsdType(part.Type) == XmlTypeCode.None && imports.FindType(part.Type) == null)
							{
								AddProblem(problems, "Type '{0}' in message part '{1}' of message '{2}' was not found.",
										   part.Type.Name, part.Name, messageName);
								return false;
							}
							rpcPart.TypeName = part.Type.ToString();
						}
						rpcElement.AddPartElement(rpcPart);
					}
					break;
				default:
					resultElementName = "";
					// Document style allows an empty output message, which leaves
					// resultElementName empty. GetResultKind then reports Void, because the schema
					// lookup of an empty name is expected to yield no element.
					if (isResponse && parts.Count == 0)
						return true;	// OK, void output message
					// Document style needs exactly one part, which must reference a global
					// element. Zero parts on the request side, or more than one part on either
					// side, is reported as unsupported.
					if (parts.Count != 1)
					{
						AddProblem(problems, "Expecting a single part in message '{0}' when using the 'document' SOAP binding style.", messageName);
						return false;
					}
					MessagePart partEl = parts[0];

					if (partEl.Element != null && !partEl.Element.IsEmpty)
					{
						XmlSchemaElement element = imports.FindElement(partEl.Element);
						if (element == null)
						{
							AddProblem(problems, "Element '{0}' in message part '{1}' of message '{2}' was not found.",
									   partEl.Element.Name, partEl.Name, partEl.Message.Name);
							return false;
						}
						resultElementName = element.QualifiedName.ToString();
					}
					else
					{
						AddProblem(problems, "Expecting element instead of type in message part '{0}' of message '{1}'.",
								   partEl.Name, partEl.Message.Name);
						return false;
					}
					break;
			}
			return true;
		}

		/// <summary>
		/// Should simple mapping be allowed when a request contains a simple xs:extension?
		/// </summary>
		[ModelProperty("AllowSimpleMappingInheritance", RetentionType.Canonical)]
		public bool AllowSimpleMappingInheritance { get; set; }

		private bool CollectValueElements(Element element, IList<Element> valueElements, IList<XmlQualifiedName> seenXmlQualifiedNames)
		{
			// A repeating element cannot map to single parameters, so the whole element tree fails
			// simple mapping.
			if (element == null || element.IsMany)
				return false;
			// Extended types fail simple mapping unless AllowSimpleMappingInheritance is set.
			if (!AllowSimpleMappingInheritance && element.Type == ElementType.Inheritance)
				return false; // Not ok, element is extended..
			if (element.IsValueType)
				valueElements.Add(element);
			else
			{
				// Wsdl.exe and xssd.exe do not support elements that occur more than once.
				// We do, so to prevent an infinite loop, we have to keep track of how deeply we've gone into the element tree.
				// An element that occurs inside itself will not be available there as a parameter/return value
				if (element.IsObjectType)
				{
					// An object type already among this element's ancestors is skipped but still
					// counts as success, which stops recursive type definitions from looping forever.
					if (seenXmlQualifiedNames.Contains(element.QualifiedName))
						return true;
					seenXmlQualifiedNames.Add(element.QualifiedName);
				}

				foreach (Element child in element.Children)
					if (!CollectValueElements(child, valueElements, seenXmlQualifiedNames))
						return false;
				if (element.IsObjectType)
					seenXmlQualifiedNames.Remove(element.QualifiedName);
			}
			return true;
		}

		private void AddProblem(ICollection<string> problems, string reason, params object[] parameters)
		{
			// Every message is prefixed with the operation name. name is assigned first in
			// BuildContents so that messages report it.
			problems.Add(string.Format("Unsupported operation '{0}': {1}", name, string.Format(reason, parameters)));
		}


		/// <summary>
		/// Returns the schema element representing this operation's SOAP header.
		/// </summary>
		public SchemaElement GetRequestHeaderElement()
		{
			// RPC operations build the element from stored part descriptions. Document operations
			// look up the stored element name in the service schema.
			if (RequestHeaderRpcElement.Name != "")
				return RequestHeaderRpcElement.CreateSchemaElement();
			return Container.Container.GetSchema().FindElement(RequestHeaderElementName);
		}

		/// <summary>
		/// Returns the schema element representing this operation's SOAP request body.
		/// </summary>
		public SchemaElement GetRequestBodySchemaElement()
		{
			if (!String.IsNullOrEmpty(RequestBodyRpcElement.Name))
				return RequestBodyRpcElement.CreateSchemaElement();
			return Container.Container.GetSchema().FindElement(RequestBodyElementName);
		}

		/// <summary>
		/// Returns the schema element representing this operation's SOAP response body.
		/// </summary>
		public SchemaElement GetResponseBodySchemaElement()
		{
			if (!String.IsNullOrEmpty(ResponseBodyRpcElement.Name))
				return ResponseBodyRpcElement.CreateSchemaElement();
			return Container.Container.GetSchema().FindElement(ResponseBodyElementName);
		}

		#region Parameter related code

		private List<SimpleParameterInfo> simpleParameters;

		private bool canUseSimpleRequestHeaderMapping;
		private bool canUseSimpleRequestBodyMapping;

		private void DetermineSimpleParameters()
		{
			// Parameters are computed once and cached. Changes made later to the request elements
			// or to AllowSimpleMappingInheritance are not picked up.
			if (simpleParameters != null)  // Already determined..
				return;

			simpleParameters = new List<SimpleParameterInfo>();
			SetCanUseSimple(RequestHeaderElement, true, out canUseSimpleRequestHeaderMapping);
			SetCanUseSimple(RequestBodyElement, false, out canUseSimpleRequestBodyMapping);
		}

		private void SetCanUseSimple(Element requestHeaderElement, bool isHeader, out bool canUseSimpleRequest)
		{
			// A missing element, for example an operation with no header, counts as mappable and
			// adds no parameters.
			canUseSimpleRequest = true;
			if (requestHeaderElement == null)
				return;

			List<Element> valueElements = new List<Element>();
			// If collection fails partway, any value elements gathered before the failure are
			// dropped, so this element adds no simple parameters.
			if (CollectValueElements(requestHeaderElement, valueElements, new List<XmlQualifiedName>()))
				foreach (Element element in valueElements)
					simpleParameters.Add(new SimpleParameterInfo(this, element, isHeader));
			else
				canUseSimpleRequest = false;
		}

		/// <summary>
		/// Check whether or not a request element can be viewed as a "simple" Microflow action parameter, i.e:
		/// - All complex types are {xsd:sequence,xsd:all} (i.e. no xsd:choice, no complex content, no extensions (based on settings), no occurs restrictions
		///	- All value elements are of the schema/model supported types.
		/// </summary>
		/// <param name="forHeader">Whether or not to check the header. If false, the body is checked</param>
		public bool CanUseSimpleRequestMapping(bool forHeader)
		{
			DetermineSimpleParameters();
			return forHeader ? canUseSimpleRequestHeaderMapping : canUseSimpleRequestBodyMapping;
		}

		private IEnumerable<SimpleParameterInfo> GetAllSimpleParameters()
		{
			DetermineSimpleParameters();
			return simpleParameters;
		}

		/// <summary>
		/// Get a list of all "simple" parameters (see CanUseSimpleRequestMapping)
		/// </summary>
		/// <param name="headerParameters">
		/// Whether or not to return the header parameters.
		/// If false, the body parameters are returned</param>
		/// <returns></returns>
		public List<SimpleParameterInfo> GetSimpleParameters(bool headerParameters)
		{
			return GetAllSimpleParameters().Where(p => p.IsHeaderParameter == headerParameters).ToList();
		}

		/// <summary>
		/// Find a Simple parameter based on the path of the simple element
		/// </summary>
		/// <param name="parameterPath"></param>
		/// <param name="isHeaderParameter"></param>
		public SimpleParameterInfo FindSimpleParameter(ElementPath parameterPath, bool isHeaderParameter)
		{
			return GetAllSimpleParameters().FirstOrDefault(p => p.Path == parameterPath && p.IsHeaderParameter == isHeaderParameter);
		}

		private IEnumerable<ComplexParameterInfo> GetAllComplexParameters()
		{
			if (complexParameters != null)
				return complexParameters;
			complexParameters = new List<ComplexParameterInfo>();
			if (RequestHeaderElement != null)
				foreach (Element child in RequestHeaderElement.Children)
					complexParameters.AddRange(GetComplexParameters(child, true));
			// This assumes a request body element exists. BuildContents always requires an input
			// body binding.
			foreach (Element child in RequestBodyElement.Children)
				complexParameters.AddRange(GetComplexParameters(child, false));
			return complexParameters;
		}

		private IEnumerable<ComplexParameterInfo> GetComplexParameters(Element element, bool partOfHeader)
		{
			switch (element.Type)
			{
				case ElementType.Object:
				case ElementType.Value:
					yield return new ComplexParameterInfo(this, element, partOfHeader);
					break;
				// A choice contributes each of its alternatives as a separate complex parameter.
				case ElementType.Choice:
					foreach (ComplexParameterInfo info in element.Children.SelectMany(c => GetComplexParameters(c, partOfHeader)))
						yield return info;
					break;
				case ElementType.Inheritance:
					Element baseElement = element.Children.FirstOrDefault();
					if (baseElement != null)
						yield return new ComplexParameterInfo(this, baseElement.IsObjectOrValueType ? baseElement : null, partOfHeader);
					break;
			}
		}

		/// <summary>
		/// Get a list of all "complex" parameters (i.e. the opposite of simple)
		/// </summary>
		/// <param name="headerParameters">
		/// Whether or not to return the header parameters.
		/// If false, the body parameters are returned</param>
		public IEnumerable<ComplexParameterInfo> GetComplexParameters(bool headerParameters)
		{
			return GetAllComplexParameters().Where(p => p.IsHeaderParameter == headerParameters);
		}

		/// <summary>
		/// Find a Complex parameter based on the XmlQualifiedName of the simple element
		/// </summary>
		/// <param name="parameterName"></param>
		/// <param name="parameterTypeName"></param>
		/// <param name="isHeaderParameter"></param>
		public ComplexParameterInfo FindComplexParameter(XmlQualifiedName parameterName, XmlQualifiedName parameterTypeName, bool isHeaderParameter)
		{
			return GetAllComplexParameters().FirstOrDefault(p =>
				p.Element.QualifiedName.Equals(parameterName) &&
				(parameterTypeName.IsEmpty || p.Element.QualifiedTypeName.Equals(parameterTypeName)) && 
				p.IsHeaderParameter == isHeaderParameter);
		}

		private List<ComplexParameterInfo> complexParameters;

		/// <summary>
		/// Get the SOAP element for either the request body or header.
		/// </summary>
		/// <param name="isHeader"></param>
		public Element GetRequestElement(bool isHeader)
		{
			return isHeader ? RequestHeaderElement : RequestBodyElement;
		}

		#endregion
	}
}
