/*
 * Defines where an import mapping gets its schema: an abstract base with three checks, and two
 * concrete kinds. One points at an operation of an imported web service and the other at a root
 * element of an XML schema. Each stores its references in UndoAware fields, and each setter routes
 * the change through UndoManager.PropDo with a label. Each also reports the referenced document as
 * a usage. Check tests that the document resolves, HasValidSchema tests that a root can be found,
 * and GetRootElement returns the operation's response element or the named schema root, or null
 * when any lookup step fails.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Schema;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ImportMappings", "ImportMappingSchemaRef")]
	public abstract class ImportMappingSchemaRef : DocumentObject<ImportMapping>
	{
	    /// <summary>
	    /// Both overrides here compute their result without adding anything to problems.
	    /// </summary>
	    public abstract bool Check(Problems problems);
		public abstract bool HasValidSchema();
		public abstract Element GetRootElement();

	    protected ImportMappingSchemaRef(ImportMapping container) : base(container)
	    {
	    }
	}

	[ModelClass("ImportMappings", "ImportMappingWsdlRef")]
	public class ImportMappingWsdlRef : ImportMappingSchemaRef, IHasUsages
	{
		private readonly UndoAware<ImportedWebServiceIdentifier> _wsdlFileId;
		private readonly UndoAware<String> _serviceName;
		private readonly UndoAware<String> _operationName;

		public ImportMappingWsdlRef(ImportMapping container) : base(container)
        {
			// A new reference starts with no web service and empty service and operation names.
			_wsdlFileId = new UndoAware<ImportedWebServiceIdentifier>(this, null);
			_serviceName = new UndoAware<string>(this, "");
			_operationName = new UndoAware<string>(this, "");
        }

		public ImportedWebService WsdlFile
		{
			get { return WsdlFileId.ApplyResolve(this); }
		}

		[ModelProperty("WsdlFile", RetentionType.Strict)]
		public ImportedWebServiceIdentifier WsdlFileId
		{
			get { return _wsdlFileId.Value; }
			internal set { UndoManager.PropDo(this, "Web service", () => _wsdlFileId.Value = value); }
		}

		[ModelProperty("ServiceName", RetentionType.Strict)]
		public string ServiceName
		{
			get { return _serviceName.Value; }
			internal set { UndoManager.PropDo(this, "service name", () => _serviceName.Value = value); }
		}
		
		[ModelProperty("OperationName", RetentionType.Strict)]
		public string OperationName
		{
			get { return _operationName.Value; }
			internal set { UndoManager.PropDo(this, "operation name", () => _operationName.Value = value); }
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			usages(this, WsdlFileId);
		}

		public override bool Check(Problems problems)
		{
			var wsdlFile = WsdlFileId.Resolve(this);
			return wsdlFile != null && wsdlFile.IsValid;
		}

		public override bool HasValidSchema()
		{
			var wsdlFile = WsdlFileId.Resolve(this);
			// The service name and the operation name must both match an operation for the schema
			// to count as valid.
			return wsdlFile != null && wsdlFile.FindOperation(ServiceName, OperationName) != null;
		}

		public override Element GetRootElement()
		{
			// Returns null when the web service does not resolve, and also when no operation
			// matches the stored names.
			var wsdlFile = WsdlFileId.ApplyResolve(this);
			if (wsdlFile == null)
			{
				return null;
			}
			var operation = wsdlFile.FindOperation(ServiceName, OperationName);
			return operation == null ? null : operation.ResponseElement;
		}
	}

	[ModelClass("ImportMappings", "ImportMappingXmlSchemaRef")]
	public class ImportMappingXmlSchemaRef : ImportMappingSchemaRef, IHasUsages
	{
		private readonly UndoAware<XmlSchemaIdentifier> _xmlSchemaId;
		private readonly UndoAware<string> _xsdRootElementName;
		/// <summary>
		/// Only the second constructor sets this field; a reference built any other way always
		/// resolves its schema from the id.
		/// </summary>
		private readonly MxXmlSchema _xmlSchema;

		public ImportMappingXmlSchemaRef(ImportMapping container) : base(container)
        {
			_xmlSchemaId = new UndoAware<XmlSchemaIdentifier>(this, null);
			_xsdRootElementName = new UndoAware<string>(this, "");
        }

		public ImportMappingXmlSchemaRef(ImportMapping container, MxXmlSchema xmlSchema) :this(container)
		{
			// Writes the id field directly instead of through the XmlSchemaId setter, so building
			// the reference does not go through PropDo.
			_xmlSchemaId.Value = xmlSchema.XmlSchemaIdentifier;
			_xmlSchema = xmlSchema;
		}
		
		[ModelProperty("XmlSchema", RetentionType.Strict)]
		public XmlSchemaIdentifier XmlSchemaId
		{
			get { return _xmlSchemaId.Value; }
			set { UndoManager.PropDo(this, "XML schema", ()=>_xmlSchemaId.Value = value); }
		}

		[ModelProperty("XsdRootElementName", RetentionType.Strict)]
		public string XsdRootElementName
		{
			get { return _xsdRootElementName.Value; }
			internal set { UndoManager.PropDo(this, "XSD root element", () => _xsdRootElementName.Value = value); }
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			usages(this, XmlSchemaId);
		}

		public override bool Check(Problems problems)
		{
			var xmlSchema = XmlSchemaId.Resolve(this);
			return xmlSchema != null;
		}

	    public override bool HasValidSchema()
		{
			var xmlSchema = XmlSchemaId.Resolve(this);
			// Requires at least one root element but does not check XsdRootElementName, so
			// GetRootElement can still find nothing for the stored name.
			return xmlSchema != null && xmlSchema.GetRootElements().Count > 0;
		}

		public override Element GetRootElement()
		{
            // Goes through GetXmlSchema, so the schema instance given at construction is preferred
            // while the id still matches it.
            var xmlSchema = GetXmlSchema();
            if (xmlSchema == null)
            {
                return null;
            }
		    return xmlSchema.FindRootElementByName(XsdRootElementName);
		}

		/// <summary>
		/// Takes the schema instance given at construction (as in the new import mapping wizard)
		/// while the id still refers to it; otherwise resolves the schema object from the id.
		/// </summary>
		/// <returns></returns>
	    public MxXmlSchema GetXmlSchema()
	    {
            // If XmlSchemaId is later set to a different id, the cached instance is skipped and
            // the schema is resolved from the new id.
            return _xmlSchema != null && Equals(_xmlSchema.XmlSchemaIdentifier, XmlSchemaId)
                ? _xmlSchema
                : XmlSchemaId.Apply(id => id.Resolve<MxXmlSchema>(this), default(MxXmlSchema));
	    }
	}
}
