/*
 * A leaf node of an export mapping that maps an entity attribute to an XML element or attribute of
 * a given data type, either directly or through a converter microflow. The attribute and converter
 * identifiers are kept in undo-aware wrappers and changed through the undo manager. The containing
 * object element supplies the entity source whose entity must own the attribute. That object
 * element calls the path lookup, schema comparison, completeness test and problem check on this
 * node while it recurses through its children.
 */
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ExportMappings", "ValueMappingElement")]
	[UINameAttribute("Value element")]
	public class ExportMappingValueElement : ExportMappingNamedElement, IValueMappingElement, IHasUsages
	{
		private readonly UndoAware<AttributeIdentifier> attributeId;
		private readonly UndoAware<MicroflowIdentifier> converterId;
		/// <summary>
		/// Kept as the concrete object element so that Check can reach its ExportEntitySource.
		/// </summary>
		private readonly ExportMappingObjectElement container;

		public ExportMappingValueElement(ExportMappingObjectElement container, ElementPath path, int minOccurs, int maxOccurs, bool nillable, DataType xmlType, bool isXmlAttribute, bool isContent, AttributeIdentifier attributeId, MicroflowIdentifier converterId)
			: base(container, path, minOccurs, maxOccurs, nillable) {
			XmlType = xmlType;
			IsXmlAttribute = isXmlAttribute;
			IsContent = isContent;
			this.attributeId = new UndoAware<AttributeIdentifier>(this, attributeId);
			this.converterId = new UndoAware<MicroflowIdentifier>(this, converterId);
			this.container = container;
		}

		public ExportMappingValueElement(ExportMappingObjectElement container, ElementPath path, int minOccurs, int maxOccurs, bool nillable, DataType xmlType, bool isXmlAttribute, bool isContent)
			: this(container, path, minOccurs, maxOccurs, nillable, xmlType, isXmlAttribute, isContent, null, null) {
		}

		/// <summary>
		/// Defaults to an empty path, exactly one occurrence, not nillable, String type, an element
		/// rather than an attribute, and no attribute or converter.
		/// </summary>
		private ExportMappingValueElement(ExportMappingObjectElement container)
			: this(container, new ElementPath(), 1, 1, false, DataType.String, false, false) {
		}

		/// <summary>
		/// Returns XmlType unchanged; Check passes this value to CheckType in both type
		/// comparisons.
		/// </summary>
		private DataType XmlTypeWithContext { get { return this.XmlType; } }

		[Category("XSD")]
		[DisplayName("XML data type")]
		[ReadOnly(true)]
		[ModelProperty("XmlType", RetentionType.AutoCreate)]
		public DataType XmlType { get; set; }

		[ModelProperty("XmlPrimitiveType", RetentionType.XmlCached)]
		protected XmlPrimitiveType XmlPrimitiveType {
			// Worked out from the schema on every read. It falls back to Unknown when there is no
			// root, when no element exists at this path, or when the element found is not a value
			// type.
			get {
				Element root = GetDocument().GetRootElement();
				if(root == null)
					return XmlPrimitiveType.Unknown;
				Element element = root.FindElementByPath(Path);
				if(element == null || !element.IsValueType)
					return XmlPrimitiveType.Unknown;
				return element.XmlPrimitiveType;
			}
		}

		[ReadOnly(true)]
		[DefaultValue(false)]
		[ModelProperty("IsXmlAttribute", RetentionType.AutoCreate)]
		[DisplayName("Is XML attribute")]
		[Category("XSD")]
		public bool IsXmlAttribute { get; set; }

		[ModelProperty("IsContent", RetentionType.AutoCreate)]
		[Browsable(false)]
		public bool IsContent { get; set; }

		[Browsable(false)]
		public IAttr Attribute {
			get { return AttributeId.Apply<IAttr>(this); }
			set { AttributeId = value.Apply(v => v.Identifier); }
		}

		[ReadOnly(true)]
		[ModelProperty("Attribute", RetentionType.AutoCreate)]
		[Category("Mapping")]
		[DisplayName("Attribute")]
		public AttributeIdentifier AttributeId {
			get { return attributeId.Value; }
			// Goes through UndoManager.PropDo with the label "attribute", so the change is
			// recorded and can be undone.
			set { UndoManager.PropDo(this, "attribute", () => attributeId.Value = value); }
		}

		[Browsable(false)]
		public IMicroflow Converter {
			get { return ConverterId.Apply<IMicroflow>(this); }
		}

		[Category("Mapping")]
		[DisplayName("Convert using")]
		[ModelProperty("Converter", RetentionType.AutoCreate)]
		public MicroflowIdentifier ConverterId {
			get { return converterId.Value; }
			set { UndoManager.PropDo(this, "convert using", () => converterId.Value = value); }
		}

		internal override ExportMappingNamedElement FindElementByPath(ElementPath path) {
			// As a leaf with no children, this node matches only its own exact path.
			if(Path == path)
				return this;
			return null;
		}

		internal override bool CheckAgainstSchema(Element element) {
			if(!base.CheckAgainstSchema(element))
				return false;
			if(element == null || !element.IsValueType)
				return false;
			// The schema's primitive type, converted to a DataType, must equal the stored XmlType,
			// and the attribute-or-element kind must also agree.
			if(!element.XmlPrimitiveType.ToDataType().Equals(XmlType))
				return false;
			if(element.IsXmlAttribute != IsXmlAttribute)
				return false;
			return true;
		}

		internal override bool IsEverythingMapped() {
			// Only the attribute is required; a missing converter does not count as unmapped.
			return AttributeId != null;
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages) {
			usages(this, AttributeId);
			usages(this, ConverterId);
		}

		internal override void Check(Problems problems) {
			// With no attribute chosen, no problem is reported here; IsEverythingMapped covers
			// that case instead.
			if(AttributeId == null)
				return;
			var attr = AttributeId.Resolve(this);
			// With no entity set on the container, the attribute-membership check is skipped and
			// only the type checks run.
			var entity = container.ExportEntitySource.EntityId == null? null : container.ExportEntitySource.EntityId.Resolve(this);
			if(entity != null && !entity.GetAttributes(true, true, false).Contains(attr))
				problems.AddError("{0} does not contain {1}.", entity.TypeAndName(), attr.TypeAndName(true)).At(this);
			var attrType = DataType.FromAttribute(attr);
			// Without a converter, the attribute type is compared directly with the XML type. With
			// a converter, the attribute type must fit its single parameter, and the converter's
			// return type must fit the XML type.
			if (this.ConverterId == null) {
				if(!CheckType(attrType, XmlTypeWithContext))
					problems.AddError("{0} of type {1} is not compatible with XML type {2}.", attr.TypeAndName(), attr.Type, this.XmlType).At(this);
			}
			else {
				var converter = ConverterId.Resolve(this);
				var parameterTypes = converter.GetParameters().Select(p => p.Type).ToList();
				// A converter with zero or two parameters gets the "exactly one parameter" error,
				// and its return type is still checked afterwards.
				if(parameterTypes.Count == 1) {
					if(!attrType.CanBeUsedAs(parameterTypes[0]))
						problems.AddError("Converter parameter type should be of type {0}, but is of type {1}.", attrType, parameterTypes[0]).At(this);
				} else
					problems.AddError("Converter should have exactly one parameter of type {0}.", attrType).At(this);
				var returnType = ConverterId.Resolve(this).ReturnType;
				if(!CheckType(returnType, XmlTypeWithContext))
					problems.AddError("Converter return type should match XML type {0}, but is of type {1}.", this.XmlType, returnType).At(this);
			}
		}
	}
}
