/*
 * Maps one XML value (a leaf element, an attribute or element content) inside an object element of
 * an import mapping to a domain attribute, and optionally to a converter microflow. The XML-shape
 * fields are plain, while the attribute, key flag and converter are undo-aware and change through
 * UndoManager. CheckAgainstSchema matches the node to its schema element. Check reports problems
 * with the attribute, the converter signature and the node's position for keys or arguments.
 * IsUsedAsArgument and the position rule both read the containing object element's handler call
 * and its children.
 */
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ImportMappings.MappingElements
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels;
	using Zenranix.Modeler.Integration.ExternalElements;
	using Zenranix.Modeler.Integration.XmlSchemas;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Collections;
	using Zenranix.Modeler.Utility.Gui;

	[ModelClass("ImportMappings", "ValueMappingElement")]
	[UINameAttribute("Value element")]
	public class MappingValueElement : MappingElement
	{
		/// <summary>
		/// These three XML-shape fields have setters that assign directly, without UndoManager,
		/// unlike the undo-aware mapping fields below.
		/// </summary>
		private DataType xmlType;
		private Boolean isXmlAttribute;
		private Boolean isContent;
		private readonly UndoAware<AttributeIdentifier> attributeId;
		private readonly UndoAware<Boolean> isKey;
		private readonly UndoAware<MicroflowIdentifier> converterId;
		/// <summary>
		/// Kept with its concrete type so that Path, Children, EntityId and CustomHandlerCall can
		/// be read during checks.
		/// </summary>
		private readonly MappingObjectElement container;

		public MappingValueElement(
			MappingObjectElement container,
			ElementPath path,
			Boolean occursMoreThanOnce,
			String occurrence,
			DataType xmlType,
			Boolean isXmlAttribute,
			Boolean isContent,
			AttributeIdentifier attributeId,
			Boolean isKey,
			MicroflowIdentifier converterId) : base(container, path, occursMoreThanOnce, occurrence)
		{
			this.xmlType = xmlType;
			this.isXmlAttribute = isXmlAttribute;
			this.isContent = isContent;
			this.attributeId = new UndoAware<AttributeIdentifier>(this, attributeId);
			this.isKey = new UndoAware<Boolean>(this, isKey);
			this.converterId = new UndoAware<MicroflowIdentifier>(this, converterId);
			this.container = container;
		}

		/// <summary>
		/// Creates an element with no attribute, no key flag and no converter.
		/// </summary>
		public MappingValueElement(
			MappingObjectElement container,
			ElementPath path,
			Boolean occursMoreThanOnce,
			String occurrence,
			DataType xmlType,
			Boolean isXmlAttribute,
			Boolean isContent) :
			this(
				container,
				path,
				occursMoreThanOnce,
				occurrence,
				xmlType,
				isXmlAttribute,
				isContent,
				null,
				false,
				null)
		{
		}

		/// <summary>
		/// Defaults to an empty path, a single occurrence ("1"), the String type, and neither
		/// attribute nor content.
		/// </summary>
		[UsedImplicitly]
		private MappingValueElement(MappingObjectElement container) :
			this(
				container,
				new ElementPath(),
				false,
				"1",
				DataType.String,
				false,
				false)
		{
		}

		[DisplayName("XML data type")]
		[ModelProperty("XmlType", RetentionType.Always)]
		[ReadOnly(true)]
		[Category("XSD")]
		public DataType XmlType
		{
			get { return this.xmlType; }
			set { this.xmlType = value; }
		}

		[ReadOnly(true)]
		[Category("XSD")]
		[DefaultValue(false)]
		[ModelProperty("IsXmlAttribute", RetentionType.Always)]
		[DisplayName("Is XML attribute")]
		public Boolean IsXmlAttribute
		{
			get { return this.isXmlAttribute; }
			set { this.isXmlAttribute = value; }
		}

		[Browsable(false)]
		[ModelProperty("IsContent", RetentionType.Always)]
		public Boolean IsContent
		{
			get { return this.isContent; }
			set { this.isContent = value; }
		}

		[Browsable(false)]
		public Attr Attribute
		{
			get
			{
				return IdentifierUtil.ApplyResolve(this.AttributeId, this);
			}
			set
			{
				// Only the identifier is stored, and it goes through the undoable AttributeId
				// setter.
				this.AttributeId = value.Apply(v => v.Identifier, null);
			}
		}

		[ModelProperty("Attribute", RetentionType.Always)]
		[Category("Mapping")]
		[ReadOnly(true)]
		[DisplayName("Attribute")]
		public AttributeIdentifier AttributeId
		{
			get { return this.attributeId.Value; }
			// PropDo wraps the assignment so it becomes one undoable step named "attribute"; IsKey
			// and ConverterId follow the same pattern.
			set { UndoManager.PropDo(this, "attribute", () => this.attributeId.Value = value); }
		}

		[DisplayName("Is key")]
		[DefaultValue(false)]
		[Category("Mapping")]
		[ModelProperty("IsKey", RetentionType.Always)]
		public Boolean IsKey
		{
			get { return this.isKey.Value; }
			set { UndoManager.PropDo(this, "is key", () => this.isKey.Value = value); }
		}

		[Browsable(false)]
		public Microflow Converter
		{
			get
			{
				return IdentifierUtil.ApplyResolve(this.ConverterId, this);
			}
			set
			{
				this.ConverterId = value.Apply(v => v.Identifier, null);
			}
		}

		[DisplayName("Convert using")]
		[Category("Mapping")]
		[ModelProperty("Converter", RetentionType.Always)]
		public MicroflowIdentifier ConverterId
		{
			get { return this.converterId.Value; }
			set { UndoManager.PropDo(this, "convert using", () => this.converterId.Value = value); }
		}

		internal override MappingElement FindElementByPath(ElementPath path)
		{
			// A value element is a leaf, so it matches only its own path and never searches
			// deeper.
			if (this.Path == path)
				return this;
			return null;
		}

		internal override bool CheckAgainstSchema(Element element)
		{
			if (!base.CheckAgainstSchema(element))
				return false;

			// The schema node at this path must exist, be a value type, have the same data type
			// and agree on whether it is an XML attribute.
			var valueElement = element.FindElementByPath(this.Path);
			if (valueElement == null || !valueElement.IsValueType)
				return false;

			var type = XmlSchemaUtil.ToDataType(valueElement.XmlPrimitiveType);
			if (!type.Equals(this.XmlType))
				return false;
			if (valueElement.IsXmlAttribute != this.IsXmlAttribute)
				return false;

			// Walks up from the value's schema container to the schema node of this element's
			// object container. Any repeating object on the way fails, because one value cannot
			// come from a repeated intermediate. Example: with container /Order and value
			// /Order/Customer/Name, a repeating Customer returns false.
			var parentElement = element.FindElementByPath(this.container.Path);
			var iter = valueElement.Container;
			while (iter != parentElement && iter != null && iter.IsObjectType)
			{
				if (iter.IsMany)
					return false;
				iter = iter.Container;
			}

			return true;
		}

		internal override Boolean IsEverythingMapped()
		{
			// A value counts as mapped when it is bound to an attribute, or when it feeds a
			// parameter of the container's handler call.
			if (this.AttributeId != null)
				return true;
			return this.IsUsedAsArgument();
		}

		internal Boolean IsUsedAsArgument()
		{
			// Without a handler call on the container nothing can use this value, so the result is
			// false.
			if (this.container.CustomHandlerCall != null)
				foreach (var argument in this.container.CustomHandlerCall.ParameterMappings)
					if (argument.ValueElementPath == this.Path)
						return true;
			return false;
		}

		private Boolean CanBeUsedAsKeyOrArgument()
		{
			// Children are scanned in XML order, so the result is true only if this element comes
			// before every object sibling. Example: with children [Id, Lines(object), Note], Id
			// passes and Note fails.
			foreach (var child in this.container.Children)
			{
				if (child is MappingObjectElement)
					return false;
				if (child == this)
					return true;
			}
			// This should never happen if the value element is a child of the parent object element, which it should always be.
			return false;
		}

		public override void CollectUsages(Usages usages)
		{
			usages.AddUsage(this, this.AttributeId, "");
			usages.AddUsage(this, this.ConverterId, "");
		}

		internal override void Check(Problems problems)
		{
			// Skipped when no attribute is mapped or it does not resolve; the converter checks below still run.
			var attribute = this.AttributeId == null ? null : IdentifierUtil.Resolve(this.AttributeId, this);
			// The converter is resolved on its own, so the converter checks below also run when no
			// attribute is mapped.
			var converter = this.ConverterId == null ? null : IdentifierUtil.Resolve(this.ConverterId, this);
			if (attribute != null)
			{
				// The membership check is skipped when the container has no entity or its entity
				// does not resolve.
				var entity = this.container.EntityId == null ? null : IdentifierUtil.Resolve(this.container.EntityId, this);
				if (entity != null && !entity.GetAttributes(true, true, false).Contains(attribute))
					problems
						.AddError("{0} does not contain {1}.", entity.TypeAndName(false, true), attribute.TypeAndName(true, true))
						.At(this);
				var writable = attribute.CanWrite();
				if (!writable.Successful)
					problems.AddError("Cannot map to {0}, because it {1}.", attribute.TypeAndName(true, true), writable.ErrorMessage).At(this);

				var attributeType = DataType.FromAttribute(attribute);
				// Without a converter, the XML type must fit the attribute directly. With a
				// resolved converter, its return type must fit instead. With an unresolved
				// converter, no type check happens here.
				if (this.ConverterId == null)
				{
					if (!CheckType(this.XmlType, attributeType))
						problems.AddError("XML type {0} is not compatible with {1} of type {2}.", this.XmlType, attribute.TypeAndName(true, true), attribute.Type).At(this);
				}
				else if (converter != null)
				{
					var returnType = converter.ReturnType;
					if (!returnType.CanBeUsedAs(attributeType))
						problems.AddError("Converter return type should match attribute type {0}, but is of type {1}.", attributeType, returnType).At(this);
				}
			}

			if (converter != null)
			{
				var parameters = converter.GetParameters();
				// The converter must take exactly one parameter whose type accepts the XML type.
				if (parameters.Count == 1)
				{
					if (!CheckType(this.XmlType, parameters[0].Type))
						problems.AddError("Converter parameter type should be of type {0}, but is of type {1}.", this.XmlType, parameters[0].Type).At(this);
				}
				else
					problems.AddError("Converter should take exactly one parameter of type {0}.", this.XmlType).At(this);
				if (!converter.ReturnType.IsPrimitive)
					problems.AddError("Converter should return a primitive type.").At(this);
			}
			// Keys and handler arguments must appear before any object element in the XML, as
			// CanBeUsedAsKeyOrArgument checks.
			if (this.IsKey || this.IsUsedAsArgument())
			{
				if (!this.CanBeUsedAsKeyOrArgument())
					problems.AddError("This value element cannot be used as key or argument, because it appears after object elements in the XML.").At(this);
			}
		}

		public override System.Collections.Generic.List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			var result = new System.Collections.Generic.List<ToolStripItem>();

			// The label shows the identifier only when one is set.
			var attributeMenu = "Go to attribute";
			if (this.AttributeId != null)
				attributeMenu += " (" + this.AttributeId + ")";
			result.Add(new ToolStripMenuItem(attributeMenu, ImageRegistry.Get(typeof(Attr)), (s, e) =>
			{
				var attr = IdentifierUtil.Resolve(this.AttributeId, this);
				DocumentUtil.Edit(attr.GetDocument(), attr);
			})
			{
				// Enabled only while the attribute resolves, so the click handler opens an
				// existing attribute.
				Enabled = this.AttributeId != null && IdentifierUtil.Resolve(this.AttributeId, this) != null
			});

			result.Add(new ToolStripSeparator());

			var converterMenu = "Go to converter";
			if (this.ConverterId != null)
				converterMenu += " (" + this.ConverterId + ")";
			result.Add(new ToolStripMenuItem(converterMenu, ImageRegistry.Get(typeof(Microflow)), (s, e) => { DocumentUtil.Edit(IdentifierUtil.Resolve(this.ConverterId, this)); }) {
				// Enabled whenever a converter identifier is set.
				Enabled = this.ConverterId != null
			});

			return result;
		}
	}
}
