/*
 * Represents one value node of an import mapping. It keeps the XML data type of a schema element
 * and whether that element is an XML attribute or content, plus undoable mapping settings: the
 * domain attribute to fill, a key flag and an optional converter microflow. CheckAgainstSchema
 * confirms that the stored type and placement still match the schema element at the same path.
 * Check reports problems with the attribute, the converter and key or argument use. The containing
 * object element is kept so the code can reach its entity, its custom handler call and its ordered
 * children.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[UINameAttribute("Value element")]
	[ModelClass("ImportMappings", "ValueMappingElement")]
	public class ImportMappingValueElement : ImportMappingElement, IValueMappingElement, IHasUsages
	{
		private DataType xmlType;
		private bool isXmlAttribute;
		private bool isContent;
		
		/// <summary>
		/// The mapping settings are wrapped in UndoAware and set through UndoManager.PropDo so each
		/// change can be undone, while the XML description fields are plain fields assigned
		/// directly.
		/// </summary>
		private readonly UndoAware<AttributeIdentifier> attributeId;
		private readonly UndoAware<bool> isKey;
		private readonly UndoAware<MicroflowIdentifier> converterId;
		private readonly ImportMappingObjectElement container;

		public ImportMappingValueElement(ImportMappingObjectElement container, ElementPath path, bool isMany, string occurrence, DataType xmlType, bool isXmlAttribute, bool isContent, AttributeIdentifier attributeId, bool isKey, MicroflowIdentifier converterId) : 
			base(container, path, isMany, occurrence)
		{
			this.xmlType = xmlType;
			this.isXmlAttribute = isXmlAttribute;
			this.isContent = isContent;
			this.attributeId = new UndoAware<AttributeIdentifier>(this, attributeId);
			this.isKey = new UndoAware<bool>(this, isKey);
			this.converterId = new UndoAware<MicroflowIdentifier>(this, converterId);
			this.container = container;
		}

		public ImportMappingValueElement(ImportMappingObjectElement container, ElementPath path, bool isMany, string occurrence, DataType xmlType, bool isXmlAttribute, bool isContent) : 
			this(container, path, isMany, occurrence, xmlType, isXmlAttribute, isContent, null, false, null)
		{
		}

		/// <summary>
		/// Takes only the container and fills in the rest: an empty path, occurrence "1", String
		/// type, not an attribute or content, no attribute, not a key and no converter.
		/// </summary>
		[UsedImplicitly]
		private ImportMappingValueElement(ImportMappingObjectElement container) :
			this(container, new ElementPath(), false, "1", DataType.String, false,false)
		{
		}

		[ReadOnly(true)]
		[DisplayName("XML data type")]
		[Category("XSD")]
		[ModelProperty("XmlType", RetentionType.Bson)]
		public DataType XmlType { get { return xmlType; } set { xmlType = value; } }

		[DefaultValue(false)]
		[ReadOnly(true)]
		[Category("XSD")]
		[ModelProperty("IsXmlAttribute", RetentionType.Bson)]
		[DisplayName("Is XML attribute")]
		public bool IsXmlAttribute { get { return isXmlAttribute; } set { isXmlAttribute = value; } }

		[Browsable(false)]
		[ModelProperty("IsContent", RetentionType.Bson)]
		public bool IsContent { get { return isContent; } set { isContent = value; } }

	    /// <summary>
	    /// Reading resolves the stored identifier to the attribute, and writing stores only the
	    /// identifier through AttributeId, so the change is recorded for undo.
	    /// </summary>
	    [Browsable(false)]
	    public IAttr Attribute { get { return AttributeId.ApplyResolve(this); } set { AttributeId = value.Apply(v => v.Identifier); } }

		[ModelProperty("Attribute", RetentionType.Bson)]
		[DisplayName("Attribute")]
		[ReadOnly(true)]
		[Category("Mapping")]
		public AttributeIdentifier AttributeId { get { return attributeId.Value; } set { UndoManager.PropDo(this, "attribute", () => attributeId.Value = value); } }

		[DisplayName("Is key")]
		[Category("Mapping")]
		[DefaultValue(false)]
		[ModelProperty("IsKey", RetentionType.Bson)]
		public bool IsKey { get { return isKey.Value; } set { UndoManager.PropDo(this, "is key", () => isKey.Value = value); } }

        [Browsable(false)]
        public IMicroflow Converter { get { return ConverterId.ApplyResolve(this); } set { ConverterId = value.Apply(v => v.Identifier); } }

		[Category("Mapping")]
		[DisplayName("Convert using")]
        [ModelProperty("Converter", RetentionType.Bson)]
		public MicroflowIdentifier ConverterId { get { return converterId.Value; } set { UndoManager.PropDo(this, "convert using", () => converterId.Value = value); } }

		/// <summary>
		/// A value element has no children, so only its own path can match.
		/// </summary>
		internal override ImportMappingElement FindElementByPath(ElementPath path)
		{
			if (Path == path)
				return this;
			return null;
		}

		internal override bool CheckAgainstSchema(Element element)
		{
			if (!base.CheckAgainstSchema(element)) 
                return false;

			// The element passes only if the schema node at its path is still a value type with
			// the same primitive data type and the same attribute-or-element placement.
			var xsdElement = element.FindElementByPath(Path);

			if (xsdElement == null || !xsdElement.IsValueType) 
                return false;

			if (!XmlSchemaUtil.ToDataType(xsdElement.XmlPrimitiveType).Equals(XmlType))
				return false;

			if (xsdElement.IsXmlAttribute != IsXmlAttribute)
				return false;

			// Walks up from the value's schema parent toward the schema element of the containing
			// object; a repeating object element in between fails the check, and the walk also
			// stops at null or at a non-object element.
			var moeElement = element.FindElementByPath(container.Path);
		    for (var el = xsdElement.Container; el != moeElement && el !=null && el.IsObjectType; el = el.Container)
			{
				if (el.IsMany)
					return false;
			}

		    return true;
		}

		/// <summary>
		/// An element counts as mapped when it has an attribute, or when the container's custom
		/// handler call passes it as a parameter.
		/// </summary>
		internal override bool IsEverythingMapped()
		{
			if (AttributeId != null)
				return true;

		    return IsUsedAsArgument();
		}

        internal bool IsUsedAsArgument()
	    {
	        var customHandler = container.CustomHandlerCall;
	        if (customHandler != null)
	        {
                // Matches by path against each parameter mapping of the handler; no handler means
                // the element is not used as an argument.
                foreach (var mapping in customHandler.ParameterMappings)
                {
                    if (mapping.ValueElementPath == Path)
                        return true;
                }
	        }
	        return false;
	    }

        /// <summary>
        /// Scans the container's children in order and returns true only if this element comes
        /// before every object element; for children [value A, object B, value C], A gives true and
        /// C gives false.
        /// </summary>
        private bool CanBeUsedAsKeyOrArgument()
        {
            foreach (var child in container.GetChildren<ImportMappingElement>())
            {
                if (child is ImportMappingObjectElement)
                    return false;
                if (child == this)
                    return true;
            }
            return false;
        }

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			usages(this, AttributeId);
			usages(this, ConverterId);
		}

		internal override void Check(Problems problems)
		{
			// Both are resolved once here, and either may be null, so each check below runs only
			// for what is present.
			IAttr attribute = Attribute;
			IMicroflow converter = Converter;
			if (attribute != null)
			{

                // The attribute must belong to the entity of the container when that entity
                // resolves.
                if (container.EntityId != null)
                {
                    var entity = container.EntityId.Resolve(this);
                    if (entity != null && entity.GetAttributes().All(a => a != attribute))
                        problems.AddError("{0} does not contain {1}.",
                                          entity.TypeAndName(false, true),
                                          attribute.TypeAndName()).At(this);
                }
			    var canWriteResult = attribute.CanWrite();
				if (!canWriteResult.Successful)
					problems.AddError("Cannot map to {0}, because it {1}.", attribute.TypeAndName(), canWriteResult.ErrorMessage).At(this);

				DataType attributeDataType = DataType.FromAttribute(attribute);

				// Without a converter the XML type must be compatible with the attribute directly;
				// with a converter, its return type must fit the attribute instead.
				if (ConverterId == null)
				{
					if (!CheckType(XmlType, attributeDataType))
						problems.AddError("XML type {0} is not compatible with {1} of type {2}.", XmlType,
						                  attribute.TypeAndName(), attribute.Type).At(this);
				}
				else if (converter != null)
				{
					DataType converterReturnType = converter.ReturnType;
					if (!converterReturnType.CanBeUsedAs(attributeDataType))
						problems.AddError("Converter return type should match attribute type {0}, but is of type {1}.", attributeDataType, converterReturnType).At(this);
				}
			}

			// The converter must take exactly one parameter that fits the XML type and must return
			// a primitive type, whether or not an attribute is set.
			if (converter != null)
			{
				var param = converter.GetParameters();
				if (param.Count == 1)
				{
					if (!CheckType(XmlType, param[0].Type))
						problems.AddError("Converter parameter type should be of type {0}, but is of type {1}.", XmlType, param[0].Type).At(this);
				}
				else
				{
					problems.AddError("Converter should take exactly one parameter of type {0}.", XmlType).At(this);
				}
				if (!converter.ReturnType.IsPrimitive)
					problems.AddError("Converter should return a primitive type.").At(this);
			}

			if(IsKey || IsUsedAsArgument())
			{
				if (!CanBeUsedAsKeyOrArgument())
				{
					problems.AddError("This value element cannot be used as key or argument, because it appears after object elements in the XML.").At(this);
				}
			}
		}
	}
}
