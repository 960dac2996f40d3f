/*
 * Describes how a domain entity maps onto an XML structure, taken either from an XML schema plus a
 * named root element or from a web service operation's request (service, operation, optional
 * complex parameter, header or body). Each persisted property sits in an UndoAware field owned by
 * this document and is changed only inside UndoManager.PropDo with a label. Check chains
 * HasValidSchema, CheckAgainstXsd (which finds the schema element through GetRootElement) and
 * IsEverythingMapped, then hands over to the root mapping element tree. The two CanBeUsedFor
 * overloads match this mapping against a web service operation or complex parameter, and Children
 * presents the single root element as the container's contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Dialogs;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.ExportMappings.MappingElements;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ExportMappings
{
	[ModelClass("ExportMappings", "ExportMapping")]
	public class ExportMapping : NamedDocument, IMappingElementContainer
	{
		/// <summary>
		/// Category names group the properties in the property grid; the XML schema and web service
		/// properties form two alternative sources.
		/// </summary>
		private const string XML_SCHEMA_CATEGORY = "XML Schema";
		private const string WEB_SERVICE_OPERATION_CATEGORY = "Web Service Operation";

		/// <summary>
		/// The schema fields and the web service fields describe two alternative sources;
		/// HasValidSchema and GetRootElement look at XmlSchemaId first, so it wins when both are
		/// set.
		/// </summary>
		private readonly UndoAware<XmlSchemaIdentifier> _xmlSchemaId;
		private readonly UndoAware<string> _xsdRootElementName;
		private readonly UndoAware<ImportedWebServiceIdentifier> _wsdlFileId;
		private readonly UndoAware<string> _serviceName;
		private readonly UndoAware<string> _operationName;
		private readonly UndoAware<string> _parameterName;
		private readonly UndoAware<string> _parameterTypeName;
		private readonly UndoAware<bool> _isHeader;
		private readonly UndoAware<MappingObjectElement> _rootElement;
		
		public ExportMapping(IFolder container, string name) : base(container, name)
		{
		    // A new mapping starts with both identifiers null, so HasValidSchema returns false
		    // until a source is chosen.
		    this._xmlSchemaId = new UndoAware<XmlSchemaIdentifier>(this, null);
		    this._xsdRootElementName = new UndoAware<string>(this, "");

		    this._wsdlFileId = new UndoAware<ImportedWebServiceIdentifier>(this, null);
		    this._serviceName = new UndoAware<string>(this, "");
		    this._operationName = new UndoAware<string>(this, "");
		    this._parameterName = new UndoAware<string>(this, "");
		    this._parameterTypeName = new UndoAware<string>(this, "");
		    this._isHeader = new UndoAware<bool>(this, false);

		    this._rootElement = new UndoAware<MappingObjectElement>(this, null);
		}

		/// <summary>
		/// Delegates with an empty name; the attribute marks it as reached without a direct call in
		/// code.
		/// </summary>
		[UsedImplicitly]
		private ExportMapping (IFolder container) : this(container, "")
		{            
		}


		/// <summary>
		/// ReadOnly(true) only locks the property grid; the public setter still changes the value
		/// through PropDo.
		/// </summary>
		[Category(ExportMapping.XML_SCHEMA_CATEGORY)]
		[DisplayName("XML schema")]
		[ModelProperty("XmlSchema", RetentionType.Retain)]
		[ReadOnly(true)]
		public XmlSchemaIdentifier XmlSchemaId
		{
			get
			{
				return this._xmlSchemaId.Value;
			}
			set
			{
				UndoManager.PropDo( this, "XML schema", delegate
				{
					this._xmlSchemaId.Value = value;
				} );
			}
		}

		[Category(ExportMapping.XML_SCHEMA_CATEGORY)]
		[DisplayName("Start at")]
		[ModelProperty("XsdRootElementName", RetentionType.Retain)]
		public string XsdRootElementName
		{
			get
			{
				return this._xsdRootElementName.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "XSD root element", delegate
				{
                    this._xsdRootElementName.Value = value;
				});
			}
		}

	    [Category(ExportMapping.WEB_SERVICE_OPERATION_CATEGORY)]
		[DisplayName("Web service")]
		[ModelProperty("WsdlFile", RetentionType.Retain)]
		[ReadOnly(true)]
		public ImportedWebServiceIdentifier ImportedWebServiceId
		{
			get
			{
				return this._wsdlFileId.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "Web service", delegate
				{
                    this._wsdlFileId.Value = value;
				});
			}
		}


		[DisplayName("Service name")]
		[Category(ExportMapping.WEB_SERVICE_OPERATION_CATEGORY)]
		[ModelProperty("ServiceName", RetentionType.Retain)]
		public string ServiceName
		{
			get
			{
				return this._serviceName.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "service name", delegate
				{
                    this._serviceName.Value = value;
				});
			}
		}

		[Category(ExportMapping.WEB_SERVICE_OPERATION_CATEGORY)]
		[DisplayName("Operation name")]
		[ModelProperty("OperationName", RetentionType.Retain)]
		public string OperationName
		{
			get
			{
				return this._operationName.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "operation name", delegate
				{
				    this._operationName.Value = value;
				});
			}
		}

        /// <summary>
        /// Empty means the mapping targets the operation's request element itself; a non-empty
        /// value switches lookups to FindComplexParameter.
        /// </summary>
        [Browsable( false)]
		[ModelProperty("ParameterName", RetentionType.Retain)]
		public string ParameterName
		{
			get
			{
				return this._parameterName.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "parameter name", delegate
				{
				    this._parameterName.Value = value;
				});
			}
		}

        /// <summary>
        /// Paired with ParameterName to build the qualified type name for FindComplexParameter;
        /// unlike the other properties it is registered with RetentionType.Discard.
        /// </summary>
        [Browsable(false)]
        [ModelProperty("ParameterTypeName", RetentionType.Discard)]
        public string ParameterTypeName
        {
            get
            {
                return this._parameterTypeName.Value;
            }
            internal set
            {
                UndoManager.PropDo(this, "parameter type name", delegate
                {
                    this._parameterTypeName.Value = value;
                });
            }
        }

		[Browsable( false)]
		[ModelProperty("IsHeaderParameter", RetentionType.Retain)]
		public bool IsHeader
		{
			get
			{
				return this._isHeader.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "is header", delegate
				{
                    this._isHeader.Value = value;
				});
			}
		}

        /// <summary>
        /// Display-only value: empty when no web service is set, otherwise "Header" or "Body" from
        /// IsHeader.
        /// </summary>
        [UsedImplicitly]
        [Category(WEB_SERVICE_OPERATION_CATEGORY)]
        [DisplayName("Request part")]
        public string PropertyGridRequestPart
        {
            get
            {
				if (ImportedWebServiceId == null)
				{
                    return string.Empty;
				}
                
				return IsHeader ? "Header" : "Body";
            }
        }


		[Browsable( false)]
		[ModelProperty("RootElement", RetentionType.Retain)]
		public MappingObjectElement RootElement
		{
			get
			{
				return this._rootElement.Value;
			}
			set
			{
				UndoManager.PropDo(this, "root element", delegate
				{
                    this._rootElement.Value = value;
				});
			}
		}

        /// <summary>
        /// True only when a root element exists and its entity source names an entity.
        /// </summary>
        [Browsable(false)]
        public bool HasParameter
        {
            get
            {
                return this.RootElement != null
                    && this.RootElement.EntitySource.EntityId != null;
            }
        }

        /// <summary>
        /// With a root entity E, a root that occurs more than once yields a List of E; otherwise it
        /// yields an Object of E. Without an entity the result is Unknown.
        /// </summary>
        [Browsable(false)]
        public DataType ParameterDataType
        {
            get
            {
                if (this.RootElement == null || this.RootElement.EntitySource.EntityId == null)
                {
                    return DataType.Unknown;
                }

                return this.RootElement.OccursMoreThanOnce
                    ? DataType.List(this.RootElement.EntitySource.EntityId, this)
                    : DataType.Object(this.RootElement.EntitySource.EntityId, this);
            }
        }

        /// <summary>
        /// Built fresh on each read from the module identifier and the current Name, so it follows
        /// renames.
        /// </summary>
        [Browsable(false)]
        public ExportMappingIdentifier Identifier
        {
            get
            {
                return new ExportMappingIdentifier(this.GetModule().Identifier, this.Name);
            }
        }

        /// <summary>
        /// Both source identifiers are recorded whichever one is in use, followed by the usages of
        /// the whole root element tree.
        /// </summary>
        public override void CollectUsages(Usages usages)
        {
            usages.AddUsage(this, XmlSchemaId, string.Empty);
            usages.AddUsage(this, ImportedWebServiceId, string.Empty);

            if (this.RootElement != null)
            {
                this.RootElement.CollectUsages(usages);
            }
        }

        public override void Check(Problems problems)
		{
			base.Check(problems);

			// A web service that resolves but is not valid ends the check after base.Check, so no
			// mapping errors are added and the root tree is not checked; one that resolves to null
			// falls through to the normal checks.
			if (this.ImportedWebServiceId != null)
			{
                ImportedWebService wsdl = this.ImportedWebServiceId.Resolve(this);
				if (wsdl != null && !wsdl.IsValid)
				{
					return;
				}
			}

			// When there is no valid source, only this error appears, because CheckAgainstXsd
			// returns true in that case.
			if (this.HasValidSchema() == false)
			{
				problems.AddError("No valid XML schema or web service operation selected.").At(this);
			}

			if (this.CheckAgainstXsd() == false)
			{
				problems.AddError("The XML schema has been changed. Please reselect the XSD elements.").At(this);
			}

			// A missing root element counts as fully mapped, so it adds no error here.
			if (this.IsEverythingMapped() == false)
			{
				problems.AddError("Some XML elements have no mapping defined.").At(this);
			}

		    if (this.RootElement != null)
		    {
		        this.RootElement.Check(problems);
		    }
		}

		/// <summary>
		/// An XML schema source is valid only if it resolves and has at least one root element. A
		/// web service source needs either a request element for the chosen part or, when
		/// ParameterName is set, a matching complex parameter. With neither source set, the result
		/// is false.
		/// </summary>
		private bool HasValidSchema()
		{
			if (this.XmlSchemaId != null)
			{
				MxXmlSchema schema = XmlSchemaId.Resolve(this);
				if (schema == null)
				{
					return false;
				}

				return schema.GetRootElements().Count > 0;
			}

			if (this.ImportedWebServiceId != null)
			{
				ImportedWebService wsdl = ImportedWebServiceId.Resolve(this);
				if (wsdl == null)
				{
					return false;
				}

			    if (this.ParameterName == "")
			    {
                    return
                        wsdl.FindOperation(this.ServiceName, this.OperationName).Apply(x => x.GetRequestElement(this.IsHeader)) != null;
			    }

			    return wsdl.FindComplexParameter(this.ServiceName, this.OperationName,
			                                     XmlSchemaUtil.CreateXmlQualifiedName (this.ParameterName),
                                                 XmlSchemaUtil.CreateXmlQualifiedName(this.ParameterTypeName),
			                                     this.IsHeader) != null;
			}

		    return false;
		}

		/// <summary>
		/// Returns true when there is no valid source, so the schema-changed error is not reported
		/// twice. It returns false when the stored start element or parameter element can no longer
		/// be found, or when there is no mapping root. Otherwise the mapping tree compares itself
		/// with the schema element.
		/// </summary>
		private bool CheckAgainstXsd()
		{
			if (this.HasValidSchema() == false)
			{
				return true;
			}

			Element rootSchemaElement = GetRootElement();
			if (rootSchemaElement == null)
			{
				return false;
			}

		    if (this.RootElement == null)
		    {
		        return false;
		    }

			return this.RootElement.CheckAgainstSchema(rootSchemaElement);
		}

		/// <summary>
		/// Wraps each top-level element of the schema in an Element, passing false for its second
		/// argument.
		/// </summary>
		public IEnumerable<Element> GetSchemaRootElements(MxXmlSchema schema)
		{
			return schema.GetSchema().Elements.Select(schemaElement => new Element(schemaElement, false));
		}

		/// <summary>
		/// Compares the string form of each qualified name with the stored name and returns the
		/// first match, or null when nothing matches.
		/// </summary>
		private Element FindRootElementByName(MxXmlSchema schema, string rootElementName)
		{
			return GetSchemaRootElements(schema).FirstOrDefault(e => e.QualifiedName.ToString() == rootElementName);
		}

		/// <summary>
		/// Returns null without a valid source and otherwise follows the same precedence as
		/// HasValidSchema: first the XML schema, then the web service.
		/// </summary>
		public Element GetRootElement()
		{
			if (HasValidSchema() == false)
			{
				return null;
			}

			Element rootSchemaElement = null;
			if (this.XmlSchemaId != null)
			{
				MxXmlSchema schema = this.XmlSchemaId.Resolve(this);
                rootSchemaElement = FindRootElementByName(schema, this.XsdRootElementName);
			}

			else if (this.ImportedWebServiceId != null)
			{
				ImportedWebService wsdl = this.ImportedWebServiceId.Resolve(this);
			    if (string.IsNullOrEmpty(this.ParameterName))
			    {
                    rootSchemaElement = wsdl.FindOperation(this.ServiceName, this.OperationName).GetRequestElement(this.IsHeader);
			    }
			    else
			    {
                    ComplexParameterInfo p = wsdl.FindComplexParameter(this.ServiceName, this.OperationName, 
                        XmlSchemaUtil.CreateXmlQualifiedName(this.ParameterName),
                        XmlSchemaUtil.CreateXmlQualifiedName (this.ParameterTypeName),
                        this.IsHeader);
                    // A complex parameter is accepted only when its element is an object type; a
                    // simple-typed parameter yields null, and Check then reports the
                    // schema-changed error.
                    if (p == null)
                    {
                        return null;
                    }

                    return p.Element != null && p.Element.IsObjectType ? p.Element : null;
			    }
			}

			return rootSchemaElement;
		}

		private bool IsEverythingMapped()
		{
			if (this.RootElement == null)
			{
				return true;
			}

			return this.RootElement.IsEverythingMapped();
		}
        
		/// <summary>
		/// The operation's third container level must equal the resolved web service, its direct
		/// container must carry ServiceName, and the header flag must match; only mappings without
		/// a ParameterName qualify. ImportedWebServiceId is dereferenced directly, so it must be
		/// set.
		/// </summary>
		public bool CanBeUsedFor(OperationInfo operation, bool isHeader)
		{
		    return Equals(this.ImportedWebServiceId.Resolve(this), operation.Container.Container.Container) &&
                   this.ServiceName == operation.Container.Name &&
		           this.OperationName == operation.Name &&
                   isHeader == this.IsHeader && 
                   string.IsNullOrEmpty(this.ParameterName);
		}

        /// <summary>
        /// This overload compares the string form of the parameter's qualified name with
        /// ParameterName; it checks neither the header flag nor ParameterTypeName.
        /// </summary>
        public bool CanBeUsedFor(ComplexParameterInfo parameter)
        {
            return Equals (this.ImportedWebServiceId.Resolve(this), parameter.OperationInfo.Container.Container.Container) &&
                   this.ServiceName == parameter.OperationInfo.Container.Name &&
                   this.OperationName == parameter.OperationInfo.Name &&
                   this.ParameterName == parameter.ParameterName.ToString(); 
        }

        /// <summary>
        /// Always returns a new empty list, so this mapping adds no context menu entries.
        /// </summary>
        public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, System.Drawing.Point location)
		{
            return new List<ToolStripItem>();
		}

		public override string GetHelpPageName()
		{
			return "Domain-to-XML+Mappings";
		}

        /// <summary>
        /// The root element is the only possible child, supplied through ApplySingleton.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<MappingElement> Children
        {
            get { return this.RootElement.ApplySingleton(); }
        }

        /// <summary>
        /// Children cannot be added through the container interface; the root is replaced through
        /// RootElement instead.
        /// </summary>
        void IMappingElementContainer.AddChild(MappingElement newMappingElement)
        {
            throw new InvalidOperationException();
        }
	}
}
