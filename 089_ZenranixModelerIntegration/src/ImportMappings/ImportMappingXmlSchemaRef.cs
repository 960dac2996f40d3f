/*
 * Points an import mapping at an XML schema and a named root element within it, and returns that
 * element as the mapping's root. The schema identifier and root element name live in undo-aware
 * storage, and their setters go through the undo manager. A second constructor also keeps the
 * schema object itself. GetXmlSchema prefers that object while the stored identifier still equals
 * its identifier, and GetRootElement goes through GetXmlSchema. Check and HasValidSchema resolve
 * the identifier directly instead.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Threading;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ImportMappings
{
	[ModelClass( "ImportMappings", "ImportMappingXmlSchemaRef" )]
	public class ImportMappingXmlSchemaRef : ImportMappingSchemaRef
	{
		#region Persistable Storage

		private readonly UndoAware<XmlSchemaIdentifier> _xmlSchemaId;
		[ModelProperty( "XmlSchema", RetentionType.Full )]
		public XmlSchemaIdentifier XmlSchemaId
		{
			get { return _xmlSchemaId.Value; }
			// Unlike the root element name, this setter is public, so code outside the assembly
			// can retarget the schema.
			set { UndoManager.PropDo( this, "XML schema", () => _xmlSchemaId.Value = value ); }
		}
		private readonly UndoAware<string> _xsdRootElementName;
		[ModelProperty( "XsdRootElementName", RetentionType.Full )]
		public string XsdRootElementName
		{
			get { return _xsdRootElementName.Value; }
			internal set { UndoManager.PropDo( this, "XSD root element", () => _xsdRootElementName.Value = value ); }
		}

		public ImportMappingXmlSchemaRef( ImportMapping container )
			: base( container )
		{
			_xmlSchemaId = new UndoAware<XmlSchemaIdentifier>( this, null );
			_xsdRootElementName = new UndoAware<string>( this, "" );
		}

		public ImportMappingXmlSchemaRef( ImportMapping container, MxXmlSchema xmlSchema )
			: this( container )
		{
			// Writes the backing value directly and bypasses UndoManager.PropDo for the initial
			// identifier. The schema object is kept so GetXmlSchema can return it without
			// resolving.
			_xmlSchemaId.Value = xmlSchema.XmlSchemaIdentifier;
			_xmlSchema = xmlSchema;
		}

		#endregion

		#region Document Interface

		public override void CollectUsages( Usages usages )
		{
			usages.AddUsage( this, XmlSchemaId );
		}

		public override bool Check( Problems problems )
		{
			MxXmlSchema xmlSchema = XmlSchemaId.Apply( id => id.Resolve( this ) );

			return xmlSchema != null;
		}

		#endregion

		#region Schema Interface

		public override bool HasValidSchema()
		{
			MxXmlSchema xmlSchema = XmlSchemaId.Apply( id => id.Resolve( this ) );

			// A schema that resolves but has no root elements still counts as invalid here, while
			// Check only requires that it resolves.
			return xmlSchema != null && xmlSchema.GetRootElements().Count > 0;
		}

		public override Element GetRootElement()
		{
			MxXmlSchema xmlSchema = GetXmlSchema();
			if( xmlSchema == null )
			{
				return null;
			}

			// The result depends on the stored name, which starts as an empty string.
			return xmlSchema.FindRootElementByName( XsdRootElementName );
		}

		#endregion

		#region Properties

		/// <summary>
		/// This is set only by the constructor that takes a schema. It is readonly, so it keeps the
		/// original schema even after XmlSchemaId changes, which is why GetXmlSchema compares
		/// identifiers before using it.
		/// </summary>
		private readonly MxXmlSchema _xmlSchema;

		#endregion

		#region Methods

		public MxXmlSchema GetXmlSchema()
		{
			// The schema passed to the constructor takes precedence while the identifier still
			// refers to it; otherwise the identifier is resolved on each call.
			return _xmlSchema != null && Equals( _xmlSchema.XmlSchemaIdentifier, XmlSchemaId )
				? _xmlSchema
				: XmlSchemaId.Apply( id => id.Resolve( this ) );
		}
		#endregion
	}
}
