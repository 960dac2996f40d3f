/*
 * Models one web-service operation inside a service info, keeping its persisted settings (name,
 * SOAP action, element names, encoding flags) and three RPC element children. Request header,
 * request body and response schema elements are resolved either from the matching RPC element when
 * it has a name, or by looking up the stored element name in the owning WSDL description's schema.
 * They are then wrapped as XML elements. The response is reduced to a single value leaf when
 * possible, and that cached element decides whether the operation is one-way, its primitive return
 * path and type, and its result kind. Request parameters are worked out lazily, as flattened value
 * leaves (simple) or as the direct children of the request elements (complex), and each list is
 * built once and then kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Contained by an IServiceInfo whose own container is the WSDL description; WsdlDescription
    /// and ImportedWebServiceIdentifier both reach it by walking up these two levels.
    /// </summary>
    [ModelClass("WebServices", "OperationInfoImpl", SdkName = "WebServices$OperationInfo")]
    public sealed class OperationInfo : DocumentObject<IServiceInfo>, IOperationInfo
    {
        #region Constants

        /// <summary>
        /// Default property value for <see cref="Name"/>.
        /// </summary>
        public const string DEFAULT_NAME = "";

        /// <summary>
        /// Default property value for <see cref="Documentation"/>.
        /// </summary>
        public const string DEFAULT_DOCUMENTATION = "";

        /// <summary>
        /// Default property value for <see cref="SoapAction"/>.
        /// </summary>
        public const string DEFAULT_SOAP_ACTION = "";

        /// <summary>
        /// Default property value for <see cref="RequestHeaderElementName"/>.
        /// </summary>
        public const string DEFAULT_REQUEST_HEADER_ELEMENT_NAME = "";

        /// <summary>
        /// Default property value for <see cref="RequestHeaderEncoded"/>.
        /// </summary>
        public const bool DEFAULT_REQUEST_HEADER_ENCODED = false;

        /// <summary>
        /// Default property value for <see cref="RequestBodyEncoded"/>.
        /// </summary>
        public const bool DEFAULT_REQUEST_BODY_ENCODED = false;

        /// <summary>
        /// Default property value for <see cref="RequestBodyElementName"/>.
        /// </summary>
        public const string DEFAULT_REQUEST_BODY_ELEMENT_NAME = "";

        /// <summary>
        /// Default property value for <see cref="ResponseBodyElementName"/>.
        /// </summary>
        public const string DEFAULT_RESPONSE_BODY_ELEMENT_NAME = "";

        #endregion

        #region Instance variables

        private string name;
        private string documentation;
        private string soapAction;
        /// <summary>
        /// The three RPC element fields are set in the constructor and their setters reject null,
        /// so after construction they are never null and the schema lookups can read their Name
        /// without a check.
        /// </summary>
        private RpcOperationElement requestHeaderRpcElement;
        private RpcOperationElement requestBodyRpcElement;
        private RpcOperationElement responseBodyRpcElement;
        private string requestHeaderElementName;
        private bool requestHeaderEncoded;
        /// <summary>
        /// Optional: starts as null, and the setter accepts null to clear it.
        /// </summary>
        private IPartEncoding requestHeaderPartEncoding;
        private bool requestBodyEncoded;
        private string requestBodyElementName;
        /// <summary>
        /// The list reference is fixed; entries come only through AddRequestBodyPartEncoding and
        /// leave only as the read-only view from RequestBodyPartEncodings.
        /// </summary>
        private readonly IList<IPartEncoding> requestBodyPartEncodings;
        private string responseBodyElementName;

        #endregion

        #region Constructors

        /// <summary>
        /// Strings start empty and flags false, and each RPC element is created owned by this
        /// operation.
        /// </summary>
        public OperationInfo(IServiceInfo container)
            : base(container)
        {
            this.name = DEFAULT_NAME;
            this.documentation = DEFAULT_DOCUMENTATION;
            this.soapAction = DEFAULT_SOAP_ACTION;
            this.requestHeaderRpcElement = new RpcOperationElement(this);
            this.requestBodyRpcElement = new RpcOperationElement(this);
            this.responseBodyRpcElement = new RpcOperationElement(this);
            this.requestHeaderElementName = DEFAULT_REQUEST_HEADER_ELEMENT_NAME;
            this.requestHeaderEncoded = DEFAULT_REQUEST_HEADER_ENCODED;
            this.requestHeaderPartEncoding = null;
            this.requestBodyEncoded = DEFAULT_REQUEST_BODY_ENCODED;
            this.requestBodyElementName = DEFAULT_REQUEST_BODY_ELEMENT_NAME;
            this.requestBodyPartEncodings = new List<IPartEncoding>();
            this.responseBodyElementName = DEFAULT_RESPONSE_BODY_ELEMENT_NAME;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Documentation is the only property here retained as an element; the other persisted
        /// properties are retained as attributes.
        /// </summary>
        [ModelProperty("Documentation", RetentionType.Element, SdkName = "documentation")]
        public string Documentation
        {
            get { return this.documentation; }
            set { this.documentation = value; }
        }

        [ModelProperty("Name", RetentionType.Attribute, SdkName = "name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [ModelProperty("SoapAction", RetentionType.Attribute, SdkName = "soapAction")]
        public string SoapAction
        {
            get { return this.soapAction; }
            set { this.soapAction = value; }
        }

        [ModelProperty("RequestHeaderRpcElement", RetentionType.Attribute, SdkName = "requestHeaderRpcElement")]
        public RpcOperationElement RequestHeaderRpcElement
        {
            get { return this.requestHeaderRpcElement; }
            set
            {
                // The null check runs before assignment so the field is never left null, and the
                // new element is then reparented to this operation.
                if (value == null) throw new ArgumentNullException("value");
                this.requestHeaderRpcElement = value;
                value.Container = this;
            }
        }

        [ModelProperty("RequestBodyRpcElement", RetentionType.Attribute, SdkName = "requestBodyRpcElement")]
        public RpcOperationElement RequestBodyRpcElement
        {
            get { return this.requestBodyRpcElement; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                this.requestBodyRpcElement = value;
                value.Container = this;
            }
        }

        [ModelProperty("ResponseBodyRpcElement", RetentionType.Attribute, SdkName = "responseBodyRpcElement")]
        public RpcOperationElement ResponseBodyRpcElement
        {
            get { return this.responseBodyRpcElement; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                this.responseBodyRpcElement = value;
                value.Container = this;
            }
        }

        [ModelProperty("RequestHeaderElementName", RetentionType.Attribute, SdkName = "requestHeaderElementName")]
        public string RequestHeaderElementName
        {
            get { return this.requestHeaderElementName; }
            set { this.requestHeaderElementName = value; }
        }

        [ModelProperty("RequestHeaderEncoded", RetentionType.Attribute, SdkName = "requestHeaderEncoded")]
        public bool RequestHeaderEncoded
        {
            get { return this.requestHeaderEncoded; }
            set { this.requestHeaderEncoded = value; }
        }

        [ModelProperty("RequestHeaderPartEncoding", RetentionType.Attribute, SdkName = "requestHeaderPartEncoding", Optional = true)]
        public IPartEncoding RequestHeaderPartEncoding
        {
            get { return this.requestHeaderPartEncoding; }
            set
            {
                this.requestHeaderPartEncoding = value;
                // Null clears the encoding; Container is assigned only when there is an object to
                // assign it on.
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("RequestBodyEncoded", RetentionType.Attribute, SdkName = "requestBodyEncoded")]
        public bool RequestBodyEncoded
        {
            get { return this.requestBodyEncoded; }
            set { this.requestBodyEncoded = value; }
        }

        [ModelProperty("RequestBodyElementName", RetentionType.Attribute, SdkName = "requestBodyElementName")]
        public string RequestBodyElementName
        {
            get { return this.requestBodyElementName; }
            set { this.requestBodyElementName = value; }
        }

        /// <summary>
        /// The persistence attribute sits on this private property so the model storage sees the
        /// mutable list, while public callers get only the read-only view.
        /// </summary>
        [ModelProperty("RequestBodyPartEncodings", RetentionType.Attribute, SdkName = "requestBodyPartEncodings")]
        private IList<IPartEncoding> RequestBodyPartEncodingsStorage
        {
            get { return this.requestBodyPartEncodings; }
        }

        /// <summary>
        /// Appends in call order, so the order of the list matches the order of calls.
        /// </summary>
        public void AddRequestBodyPartEncoding(PartEncoding partEncoding)
        {
            this.RequestBodyPartEncodingsStorage.Add(partEncoding);
        }

        [ModelProperty("ResponseBodyElementName", RetentionType.Attribute, SdkName = "responseBodyElementName")]
        public string ResponseBodyElementName
        {
            get { return this.responseBodyElementName; }
            set { this.responseBodyElementName = value; }
        }

        /// <summary>
        /// Two hops up: the service info container, then its container.
        /// </summary>
        private IWsdlDescription WsdlDescription
        {
            get { return this.Container.Container; }
        }

        [CanBeNull]
        public ISchemaElement RequestHeaderSchemaElement
        {
            get
            {
                // An RPC element with a null or empty Name means the header is described by a
                // global schema element. For example, with an empty Name and
                // RequestHeaderElementName "AuthHeader", the result is
                // Schema.FindElement("AuthHeader"), or null when the description has no schema.
                if (string.IsNullOrEmpty(requestHeaderRpcElement.Name))
                {
                    return this.WsdlDescription.Schema?.FindElement(this.RequestHeaderElementName);
                }
                return requestHeaderRpcElement.CreateSchemaElement();
            }
        }

        public IXmlElement RequestHeaderElement
        {
            get
            {
                // Every read resolves the schema element again and calls XmlElementFactory anew;
                // null passes through when nothing resolves.
                ISchemaElement element = RequestHeaderSchemaElement;
                if (element != null)
                    return XmlElementFactory.Create(element);

                return null;
            }
        }

        [CanBeNull]
        public ISchemaElement RequestBodySchemaElement
        {
            get
            {
                // Same choice as for the header: a named RPC element builds its own schema
                // element, otherwise RequestBodyElementName is looked up in the WSDL schema.
                if (string.IsNullOrEmpty(requestBodyRpcElement.Name))
                {
                    return this.WsdlDescription.Schema?.FindElement(this.RequestBodyElementName);
                }
                return requestBodyRpcElement.CreateSchemaElement();
            }
        }

        public IXmlElement RequestBodyElement
        {
            get
            {
                ISchemaElement element = RequestBodySchemaElement;
                if (element != null)
                    return XmlElementFactory.Create(element);

                return null;
            }
        }

        public IXmlElement ResponseBodyElement
        {
            get
            {
                // A null result here is what makes the operation count as one-way further down.
                ISchemaElement element = ResponseBodySchemaElement;
                if (element != null)
                    return XmlElementFactory.Create(element);

                return null;
            }
        }

        [CanBeNull]
        public ISchemaElement ResponseBodySchemaElement
        {
            get
            {
                if (string.IsNullOrEmpty(responseBodyRpcElement.Name))
                {
                    // The lookup uses the stored response element name, and a missing description
                    // or schema yields null instead of throwing.
                    return this.WsdlDescription?.Schema?.FindElement(this.responseBodyElementName);
                }
                return responseBodyRpcElement.CreateSchemaElement();
            }
        }

        /// <summary>
        /// Not primitive gives a fresh empty path; otherwise the runtime path of the single value
        /// leaf chosen for OptimizedResponseElement.
        /// </summary>
        public IElementPath GetPrimitiveReturnPath()
        {
            if (!this.HasPrimitiveReturnType)
            {
                IElementPath result = new ElementPath();
                return result;
            }

            return this.OptimizedResponseElement.Path.RuntimePath;
        }

        /// <summary>
        /// Unknown when the response is not a single value leaf; otherwise the leaf's primitive
        /// type is converted to a DataType.
        /// </summary>
        public DataType GetPrimitiveReturnType()
        {
            if (!this.HasPrimitiveReturnType)
            {
                return DataType.Unknown;
            }
            return PrimitiveTypeUtil.ToDataType(this.OptimizedResponseElement.PrimitiveType);
        }

        /// <summary>
        /// Storage string form of the return data type, read by the runtime-retained
        /// PrimitiveReturnTypeRuntime property.
        /// </summary>
        String GetPrimitiveReturnTypeRuntime()
        {
            return this.GetPrimitiveReturnType().ToStorage();
        }

        /// <summary>
        /// Runtime retention: both values are computed from the response schema on each read and
        /// have no backing field.
        /// </summary>
        [ModelProperty("PrimitiveReturnPath", RetentionType.Runtime, SdkName = "primitiveReturnPath")]
        private IElementPath PrimitiveReturnPath
        {
            get { return this.GetPrimitiveReturnPath(); }
        }

        [ModelProperty("PrimitiveReturnType", RetentionType.Runtime, SdkName = "primitiveReturnTypeRuntime")]
        private string PrimitiveReturnTypeRuntime
        {
            get { return this.GetPrimitiveReturnTypeRuntime(); }
        }


        /// <summary>
        /// Filled on the first read that finds a response element and never cleared. Later changes
        /// to the schema, the element names or DisallowOptimizedResponseElement do not alter it,
        /// and a null result is not cached.
        /// </summary>
        private IElement optimizedResponseElement;

        /// <summary>
        /// Only null if one way operation
        /// </summary>
        public IElement OptimizedResponseElement
        {
            get
            {
                if (this.optimizedResponseElement != null)
                    return this.optimizedResponseElement;

                IXmlElement response = ResponseBodyElement;
                if (response == null)
                    return null;

                var valueElements = new List<IXmlElement>();
                // Trace: a response wrapping one int child yields one leaf, so the leaf is used.
                // Two value children, zero leaves, or a failed walk (a repeated or choice element)
                // keep the whole response element.
                if (!this.DisallowOptimizedResponseElement && CollectValueElements(response, valueElements, new List<string>()) && valueElements.Count == 1)
                    this.optimizedResponseElement = valueElements[0];
                else
                    this.optimizedResponseElement = response;

                return this.optimizedResponseElement;
            }
        }

        /// <summary>
        /// Read only while the optimized response element has not yet been cached.
        /// </summary>
        public bool DisallowOptimizedResponseElement { get; set; }

        public bool IsOneWay
        {
            // One-way means no response body element could be resolved at all.
            get { return this.OptimizedResponseElement == null; }
        }

        public bool HasPrimitiveReturnType
        {
            // The one-way check short-circuits first, so the value-type test never dereferences a
            // null element.
            get { return (!this.IsOneWay && this.OptimizedResponseElement.IsValueType); }
        }

        public ReadOnlyList<IPartEncoding> RequestBodyPartEncodings
        {
            get { return this.RequestBodyPartEncodingsStorage.ReadOnly(); }
        }

        public ImportedWebServiceIdentifier ImportedWebServiceIdentifier
        {
            get { return this.Container.Container.ImportedWebServiceIdentifier; }
        }

        /// <summary>
        /// Walks the tree depth-first. A null, repeated (IsMany), choice or inheritance element
        /// anywhere fails the whole walk, and leaves gathered before the failure stay in the list,
        /// so callers discard it on false. Value-type elements are leaves and are not descended;
        /// other elements have their children visited.
        /// </summary>
        private bool CollectValueElements(IXmlElement element, IList<IXmlElement> valueElements, IList<string> seenXmlQualifiedNames)
        {
            if (element == null || element.IsMany)
                return false;

            if (element.IsChoiceOrInheritanceType)
                return false;

            if (element.IsValueType)
            {
                valueElements.Add(element);
                return true;
            }

            if (element.IsObjectType)
            {
                // An object type already among this element's ancestors is treated as done and
                // returns true without descending again. This stops recursive schema types from
                // looping forever, while sibling occurrences of that qualified name each contribute leaves.
                if (seenXmlQualifiedNames.Contains(element.QualifiedName))
                    return true;

                seenXmlQualifiedNames.Add(element.QualifiedName);
            }

            // Only children that are XML elements are visited; a false from any child stops the
            // loop at once.
            foreach (IXmlElement child in element.CachedChildren.OfType<IXmlElement>())
            {
                if (!CollectValueElements(child, valueElements, seenXmlQualifiedNames))
                    return false;
            }

            // The name is removed after its subtree, so only the current ancestor chain is tracked
            // and repeated siblings are each walked.
            if (element.IsObjectType)
                seenXmlQualifiedNames.Remove(element.QualifiedName);

            return true;
        }

        #region Simple/complex parameters mapping

        /// <summary>
        /// These hold meaningful values only after DetermineSimpleParameters; a null
        /// simpleParameters marks the work as not yet done.
        /// </summary>
        private bool canUseSimpleRequestHeaderMapping;
        private bool canUseSimpleRequestBodyMapping;
        private List<IParameterInfo> simpleParameters;
        private List<IParameterInfo> complexParameters;

        private void DetermineSimpleParameters()
        {
            if (this.simpleParameters != null)
                return;

            // The list must exist before collecting because CollectSimpleParameterInfo appends to
            // it, and the header is collected first, so header parameters come before body ones.
            this.simpleParameters = new List<IParameterInfo>();
            this.canUseSimpleRequestHeaderMapping = CollectSimpleParameterInfo(this.RequestHeaderElement, true);
            this.canUseSimpleRequestBodyMapping = CollectSimpleParameterInfo(this.RequestBodyElement, false);
        }

        private bool CollectSimpleParameterInfo(IXmlElement requestElement, bool isHeader)
        {
            // An absent request element counts as simply mappable and contributes no parameters.
            if (requestElement == null)
                return true;

            var valueElements = new List<IXmlElement>();
            // On failure nothing is added for this side, but the other side still adds its own.
            // For example, a header with two leaves and a body containing a choice give two header
            // parameters and a false body flag.
            if (!this.CollectValueElements(requestElement, valueElements, new List<string>()))
                return false;

            foreach (IXmlElement element in valueElements)
            {
                this.simpleParameters.Add(new ParameterInfo(this, element, isHeader));
            }

            return true;
        }

        /// <summary>
        /// Indicates if <see cref="RequestHeaderElement"/> and <see cref="RequestBodyElement"/> can be mapped
        /// with a simple mapping which is a member-for-member mapping.
        /// </summary>
        public bool CanUseSimpleRequestMapping(bool isHeader)
        {
            // The first call fixes both flags for the life of the object.
            this.DetermineSimpleParameters();
            return isHeader ? canUseSimpleRequestHeaderMapping : canUseSimpleRequestBodyMapping;
        }

        public bool CanUseComplexRequestMapping(bool isHeader)
        {
            // Unlike the simple mapping, a missing element gives false here, and only the
            // top-level element is checked for choice or inheritance.
            if (isHeader)
                return this.RequestHeaderElement != null && !this.RequestHeaderElement.IsChoiceOrInheritanceType;

            return this.RequestBodyElement != null && !this.RequestBodyElement.IsChoiceOrInheritanceType;
        }

        private IEnumerable<IParameterInfo> GetAllSimpleParameters()
        {
            this.DetermineSimpleParameters();
            return this.simpleParameters;
        }

        public IEnumerable<IParameterInfo> GetSimpleParameters(bool isHeaderParameter)
        {
            // Filters the cached list; the lazy work runs on the first enumeration.
            return GetAllSimpleParameters().Where(p => p.IsHeaderParameter == isHeaderParameter);
        }

        public IParameterInfo FindSimpleParameter(IElementPath parameterPath, bool isHeaderParameter)
        {
            // Matching is by path equality and the header flag; the first match wins, and null
            // means there is no such parameter.
            return GetAllSimpleParameters().FirstOrDefault(p => p.Path.Equals(parameterPath) && p.IsHeaderParameter == isHeaderParameter);
        }

        private IEnumerable<IParameterInfo> GetAllComplexParameters()
        {
            // Built once and kept, like the simple list, with header children added before body
            // children.
            if (this.complexParameters != null)
                return this.complexParameters;

            this.complexParameters = new List<IParameterInfo>();

            if (CanUseComplexRequestMapping(isHeader: true))
            {
                // Only direct children of the request element become complex parameters; their own
                // subtrees are not flattened.
                foreach (IXmlElement el in this.RequestHeaderElement.CachedChildren.OfType<IXmlElement>())
                    this.complexParameters.AddRange(GetComplexParameters(el, isHeaderParameter: true));
            }

            if (CanUseComplexRequestMapping(isHeader: false))
            {
                foreach (IXmlElement el in this.RequestBodyElement.CachedChildren.OfType<IXmlElement>())
                    this.complexParameters.AddRange(GetComplexParameters(el, isHeaderParameter: false));
            }

            return this.complexParameters;
        }

        private IEnumerable<IParameterInfo> GetComplexParameters(IXmlElement element, bool isHeaderParameter)
        {
            // A child that is neither an object, value or inheritance type yields nothing and is
            // skipped.
            if (element.IsObjectOrValueType || element.IsInheritanceType)
            {
                var parameter = new ParameterInfo(this, element, isHeaderParameter);
                return new List<IParameterInfo> { parameter };
            }
            return Enumerable.Empty<IParameterInfo>();
        }

        public IEnumerable<IParameterInfo> GetComplexParameters(bool isHeaderParameter)
        {
            return GetAllComplexParameters().Where(p => p.IsHeaderParameter == isHeaderParameter);
        }

        public IParameterInfo FindComplexParameter(string parameterName, bool isHeaderParameter)
        {
            // Matched by parameter name and header flag; returns the first match, or null when
            // none exists.
            return GetAllComplexParameters().FirstOrDefault(p => p.ParameterName == parameterName && p.IsHeaderParameter == isHeaderParameter);
        }

        #endregion

        public IElement GetRequestElement(bool isHeader)
        {
            // May return null when the chosen request element does not resolve.
            return isHeader ? this.RequestHeaderElement : this.RequestBodyElement;
        }

        public static ResultKindEnum GetResultKind(IOperationInfo operationInfo)
        {
            // The checks run in order: null gives Unknown, no response gives Void, a single
            // value-leaf response gives Primitive, and anything else gives Complex. For example, a
            // response with two leaves falls through to Complex.
            if (operationInfo == null)
            {
                return ResultKindEnum.Unknown;
            }
            else if (operationInfo.IsOneWay)
            {
                return ResultKindEnum.Void;
            }
            else if (operationInfo.HasPrimitiveReturnType)
            {
                return ResultKindEnum.Primitive;
            }
            else
            {
                return ResultKindEnum.Complex;
            }
        }
        #endregion
    }
}
