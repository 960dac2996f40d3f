/*
 * Model classes for the named nodes of a Domain-to-XML mapping tree. Object elements hold child
 * mapping elements and an entity source; value elements bind an entity attribute and an optional
 * converter microflow to one XML value. Every node is found by its ElementPath, and a lookup only
 * goes into an object element's children when the target path starts with that element's path.
 * Schema validation walks each schema element next to its mapping element, while Check, usage
 * collection and completeness checks recurse through the children. A value element reads the
 * entity source of its owning object element to validate its attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
	
	[ModelClass("ExportMappings", "NamedMappingElement")]
	[System.Diagnostics.DebuggerDisplay("MappingElement {DisplayPath}")]
	public abstract class MappingNamedElement : MappingElement
	{
		/// <summary>
		/// The only state of a named element; Name, QualifiedName and DisplayPath are all derived
		/// from it, so setting Path through the internal setter also renames the element.
		/// </summary>
		private ElementPath path;

		protected MappingNamedElement(IMappingElementContainer container, ElementPath path, int minOccurs, int maxOccurs, bool nillable)
			: base(container, minOccurs, maxOccurs, nillable)
		{
			this.path = path;
		}

		[System.ComponentModel.Category("XSD")]
		public string Name
		{
			get
			{
				// Takes only the local name of the last step; the namespace stays available
				// through QualifiedName.
				return path.LastStep.QualifiedElementName.Name;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public XmlQualifiedName QualifiedName
		{
			get
			{
				return path.LastStep.QualifiedElementName;
			}
		}

		[System.ComponentModel.Category("XSD")]
		[System.ComponentModel.DisplayName("Path")]
		public string DisplayPath
		{
			get
			{
				return path.ToString();
			}
		}

		[ModelProperty("Path", RetentionType.ByValueDeep)]
		[System.ComponentModel.Browsable(false)]
		public ElementPath Path
		{
			get
			{
				return path;
			}
			internal set
			{
				path = value;
			}
		}

		public override bool IsEquivalentTo(Element element)
		{
			// Only the path and the schema element's kind are compared, not this mapping element's
			// own kind, so a schema element of either object or value kind at the same path counts
			// as equivalent.
			return element.IsObjectOrValueType && Path == element.Path;
		}
	}

	[ModelClass("ExportMappings", "ObjectMappingElement", JavaInterfaces = new string[] { "IModelMappingElementContainerElement" })]
	[Zenranix.Modeler.Utility.UINameAttribute("Object element")]
	public class MappingObjectElement : MappingNamedElement, IMappingElementContainerElement
	{
		public const IfObjectNotFound DEFAULT_IF_OBJECT_NOT_FOUND = IfObjectNotFound.Error;

		// One live list serves both persistence (DbChildren) and the read-only Children view;
		// AddChild is the only shown way to grow it.
		private readonly List<MappingElement> children;

		private EntitySource entitySource;

		public MappingObjectElement(IMappingElementContainer container, ElementPath path, int minOccurs, int maxOccurs, bool nillable, 
			EntityIdentifier entityId, AssociationIdentifier associationId, MicroflowCall obtainObjectsMicroflow, IfObjectNotFound ifObjectNotFound)
			: base(container, path, minOccurs, maxOccurs, nillable)
		{
			children = new List<MappingElement>();
			entitySource = new EntitySource(this, entityId, associationId, obtainObjectsMicroflow, ifObjectNotFound);
		}

		public MappingObjectElement(IMappingElementContainer container, ElementPath path, int minOccurs, int maxOccurs, bool nillable)
			: this(container, path, minOccurs, maxOccurs, nillable, null, null, null, IfObjectNotFound.Error)
		{ }

		// Builds an element with an empty path, exactly one occurrence, not nillable, and an
		// entity source with no entity, association or microflow, which the Path setter and the
		// Old* setters can fill in later.
		[UsedImplicitly]
		private MappingObjectElement(IMappingElementContainer container)
			: this(container, new ElementPath(), 1, 1, false)
		{ }

		#region Persistence

		// The Old* properties are write-only; each forwards a persisted value into the current
		// entity source object, so they must run after any EntitySource replacement or they write
		// into the discarded one.
		[ModelProperty("Entity", RetentionType.ByValue)]
		protected EntityIdentifier OldEntityId
		{
			set { EntitySource.EntityId = value; }
		}

		[ModelProperty("Association", RetentionType.ByValue)]
		protected AssociationIdentifier OldAssociationId
		{
			set { entitySource.AssociationId = value; }
		}

		[ModelProperty("ObtainObjectsMicroflowCall", RetentionType.ByValue)]
		protected MicroflowCall OldObtainObjectsMicroflowCall
		{
			set { entitySource.ObtainObjectsMicroflowCall = value; }
		}

		[ModelProperty("IfObjectNotFound", RetentionType.ByValue)]
		protected IfObjectNotFound OldIfObjectNotFound
		{
			set { EntitySource.IfObjectNotFound = value; }
		}

		#endregion
		#region Properties

		[System.ComponentModel.Category("Schema")]
		[System.ComponentModel.DisplayName("Type")]
		[UsedImplicitly]
		public string TypeName
		{
			get
			{
				return Path.LastStep.QualifiedTypeName.ToString();
			}
		}

		// Returns the list itself rather than a copy, so whatever persistence adds here shows up
		// in Children.
		[ModelProperty("Children", RetentionType.ByValueDeep)]
		[System.ComponentModel.Browsable(false)]
		protected List<MappingElement> DbChildren
		{
			get
			{
				return children;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public ReadOnlyList<MappingElement> Children
		{
			get
			{
				return children.ReadOnly();
			}
		}

		[ModelProperty("EntitySource", RetentionType.ByValueDeep, JavaGetterIsOverride = true)]
		public EntitySource EntitySource
		{
			get { return entitySource; }
			// Replaces the whole entity source object; the Old* setters then write into the new
			// one.
			set { entitySource = value; }
		}

		#endregion
		#region Methods

		// Example: this element at /a/b searching for /a/b/c passes the prefix test and the search
		// goes on into the children; searching for /a/x returns null at once.
		internal override MappingNamedElement FindElementByPath(ElementPath path)
		{
			if (Path == path)
				return this; // name and order match


			if (!path.StartsWith(Path))
				return null;

			return MappingElementContainerUtil.FindElementByPath(this, path);
		}

		internal override bool CheckAgainstSchema(Element element)
		{
			if (!base.CheckAgainstSchema(element))
				return false;

			if (element == null || !element.IsObjectType)
				return false;

			// Records which mapping children were matched, so the final step can reject mapping
			// children that no longer exist in the schema.
			var mapped = new HashSet<MappingElement>();

			// Choice groups are flattened: schema children [x, choice(y, z)] are checked as x, y
			// and z, so each alternative is matched on its own.
			foreach (Element child in element.Children.SelectMany(e => e.Type == ElementType.Choice ? e.Children : e.Singleton()))
			{
				MappingElement mappingChild = MappingElement.FindEquivalentChildElement(this, child);
                // A required schema child must have a mapping counterpart; optional ones may be
                // missing.
                if (child.MinOccurs > 0 && mappingChild == null)
					return false;

				if (mappingChild != null && !mappingChild.CheckAgainstSchema(child))
					return false;

				if (mappingChild != null)
					mapped.Add(mappingChild);
			}

			// Fails when any mapping child has no schema counterpart, for example after the
			// element was removed from the schema.
			if (!Children.All(mapped.Contains))
				return false;

			return true;
		}

		internal override bool IsEverythingMapped()
		{
			// An element that must be mapped needs an entity; one that need not may stay empty as
			// long as all its descendants are fully mapped.
			if (MustBeMapped && entitySource.EntityId == null)
				return false;

			return Children.All(child => child.IsEverythingMapped());
		}

		public bool MustBeMapped
		{
			// Mapping is required when the element repeats, directly holds value elements, or is
			// an alternative inside a choice.
			get { return OccursMoreThanOnce || GetChildren<MappingValueElement>().Count > 0 || Container is MappingChoiceElement; }
		}

		public List<TElement> GetChildren<TElement>()
		{
			// Builds a new filtered list on every call, so callers may change it without affecting
			// the children.
			return children.OfType<TElement>().ToList();
		}

		public override void CollectUsages(Usages usages)
		{
			entitySource.CollectUsages(usages);

			foreach (MappingElement child in children)
				child.CollectUsages(usages);
		}

		internal override void Check(Problems problems)
		{
            Element schema = ((ExportMapping)GetDocument()).GetRootElement();
			// When there is no root schema or no element at this path, the support check is
			// skipped, but the entity source and the children are still checked.
			Element element = schema == null ? null : schema.FindElementByPath(Path);

            if (element != null && element.IsObjectType && !element.SchemaType.SupportedByExport)
            {
                problems.AddError("This element is not supported in Domain-to-XML mappings.").At(this);
            }

            entitySource.Check(problems);

			foreach (MappingElement child in children)
				child.Check(problems);
		}

		public override List<System.Windows.Forms.ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, System.Drawing.Point location)
		{
			// The context menu for an object element comes entirely from its entity source.
			return entitySource.GetContextMenuItems();
		}

		public System.ComponentModel.ICustomTypeDescriptor GetCustomProperties()
		{
			return Zenranix.Modeler.DockControls.PropertiesControl.GetCustomTypeDescriptor(new MyPropertiesObject(this), this);
		}

		public bool IsChoiceAlternative 
		{
			get { return Container is MappingChoiceElement; }
		}

		#endregion
		#region IMappingElementContainer Members

		// The explicit interface member exposes the same read-only view as Children.
		IEnumerable<MappingElement> IMappingElementContainer.Children
		{
			get { return this.Children; }
		}

		public void AddChild(MappingElement child)
		{
			this.children.Add(child);
		}

		#endregion


		// Example: an element with no value children, maxOccurs 1, outside a choice, with a single
		// object child whose MaxOccurs is 5 returns true when hasParent is false and false when it
		// is true.
		public bool MayNotBeInlined(bool hasParent)
		{
			if (MustBeMapped)
                return true;

            // Anything other than exactly one object child (zero or several) blocks inlining.
            if (GetChildren<MappingObjectElement>().Count != 1)
                return true;

            if (hasParent)
                return false;

            // The count check above leaves exactly one object child here, so this tests only
            // whether that child repeats.
            return GetChildren<MappingObjectElement>().Any(c => c.MaxOccurs != 1);
		}
	}


	[ModelClass("ExportMappings", "ValueMappingElement")]
	[Zenranix.Modeler.Utility.UINameAttribute("Value element")]
	public class MappingValueElement : MappingNamedElement
	{
		#region Fields / Properties

		/// <summary>
		/// Attribute and converter ids are wrapped as undo-aware values, and their setters go
		/// through UndoManager.PropDo, so each change is recorded under the labels "attribute" and
		/// "convert using".
		/// </summary>
		private readonly Zenranix.Modeler.Utility.UndoAware<AttributeIdentifier> attributeId;
		private readonly Zenranix.Modeler.Utility.UndoAware<MicroflowIdentifier> converterId;
        /// <summary>
        /// Kept with its concrete type so Check can reach the owning object element's EntitySource;
        /// the base class receives the same object as a plain container.
        /// </summary>
        private readonly MappingObjectElement container;

		private DataType XmlTypeWithContext
		{
			get { return XmlType; }
		}

		[ModelProperty("XmlType", RetentionType.ByValueDeep)]
		[System.ComponentModel.DisplayName("XML data type")]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.Category("XSD")]
		public DataType XmlType { get; set; }


		/// <summary>
		/// Computed from the schema on every read: Unknown when there is no root schema, no element
		/// at this path, or the element found is not a value type.
		/// </summary>
		[ModelProperty("XmlPrimitiveType", RetentionType.Optional)]
		protected XmlPrimitiveType XmlPrimitiveType
		{
			get
			{
				Element schema = ((ExportMapping)GetDocument()).GetRootElement();
				if (schema == null)
					return XmlPrimitiveType.Unknown;

				Element element = schema.FindElementByPath(Path);

				return element == null || !element.IsValueType ? XmlPrimitiveType.Unknown : element.XmlPrimitiveType;
			}
		}

		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.DisplayName("Is XML attribute")]
		[System.ComponentModel.Category("XSD")]
		[ModelProperty("IsXmlAttribute", RetentionType.ByValueDeep)]
		public bool IsXmlAttribute { get; set; }

		[System.ComponentModel.Browsable(false)]
		[ModelProperty("IsContent", RetentionType.ByValueDeep)]
		public bool IsContent { get; set; }

		[System.ComponentModel.Browsable(false)]
		public Attr Attribute
		{
			get { return AttributeId.ApplyResolve(this); }
			// Stores only the identifier; assigning null clears the mapping through the
			// undo-recorded AttributeId setter.
			set { this.AttributeId = (value == null ? null : value.Identifier); }
		}

		[System.ComponentModel.DisplayName("Attribute")]
		[System.ComponentModel.ReadOnly(true)]
		[System.ComponentModel.Category("Mapping")]
		[ModelProperty("Attribute", RetentionType.ByValueDeep)]
		public AttributeIdentifier AttributeId
		{
			get { return attributeId.Value; }
			set
			{
				UndoManager.PropDo(this, "attribute", delegate { attributeId.Value = value; });
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Microflow Converter
		{
			get { return ConverterId.ApplyResolve(this); }
		}

		[System.ComponentModel.Category("Mapping")]
		[System.ComponentModel.DisplayName("Convert using")]
		[ModelProperty("Converter", RetentionType.ByValueDeep)]
		public MicroflowIdentifier ConverterId
		{
			get { return converterId.Value; }
			set
			{
				UndoManager.PropDo(this, "convert using", delegate { converterId.Value = value; });
			}
		}

		#endregion
		#region Construction

		public MappingValueElement(MappingObjectElement container, ElementPath path, int minOccurs, int maxOccurs, bool nillable, DataType xmlType, bool isXmlAttribute, bool isContent, AttributeIdentifier attributeId, MicroflowIdentifier converterId)
			: base(container, path, minOccurs, maxOccurs, nillable)
		{
			this.XmlType = xmlType;
			this.IsXmlAttribute = isXmlAttribute;
			this.IsContent = isContent;

			this.attributeId = new Zenranix.Modeler.Utility.UndoAware<AttributeIdentifier>(this, attributeId);
			this.converterId = new Zenranix.Modeler.Utility.UndoAware<MicroflowIdentifier>(this, converterId);

            this.container = container;
		}

		public MappingValueElement(MappingObjectElement container, ElementPath path, int minOccurs, int maxOccurs, bool nillable, DataType xmlType, bool isXmlAttribute, bool isContent)
			: this(container, path, minOccurs, maxOccurs, nillable, xmlType, isXmlAttribute, isContent, null, null)
		{ }

		/// <summary>
		/// Defaults to a String XML type, a single required occurrence, element form, and no
		/// attribute or converter.
		/// </summary>
		private MappingValueElement(MappingObjectElement container)
			: this(container, new ElementPath(), 1, 1, false, DataType.String, false, false)
		{ }

		#endregion
		#region Methods

		/// <summary>
		/// Value elements are leaves, so only an exact path match can succeed.
		/// </summary>
		internal override MappingNamedElement FindElementByPath(ElementPath path)
		{
			if (Path == path)
				return this; // name and order match

			return null;
		}

		internal override bool CheckAgainstSchema(Element element)
		{
			if (!base.CheckAgainstSchema(element))
				return false;

			if (element == null || !element.IsValueType)
				return false;

			// The schema's primitive type, converted to a DataType, must equal the stored XmlType,
			// and the attribute-versus-element form must also match, or the mapping is out of
			// date.
			if (!element.XmlPrimitiveType.ToDataType().Equals(this.XmlType))
				return false;

			if (element.IsXmlAttribute != this.IsXmlAttribute)
				return false;

			return true;
		}

		internal override bool IsEverythingMapped()
		{
			// A value element counts as mapped once an attribute is chosen; the converter is
			// optional.
			return AttributeId != null;
		}

		public override void CollectUsages(Usages usages)
		{
			usages.AddUsage(this, this.AttributeId, "");
			usages.AddUsage(this, this.ConverterId, "");
		}

		internal override void Check(Problems problems)
		{
			// No attribute, or one that no longer resolves, leaves nothing to validate and adds no
			// problem.
			if (AttributeId == null)
				return;

			Attr attribute = AttributeId.Resolve(this);
			if (attribute == null)
				return;
			// With no entity chosen on the owning object element the membership check is skipped,
			// but the type checks below still run.
			Entity entity = (container.EntitySource.EntityId == null ? null : container.EntitySource.EntityId.Resolve(this));
            if (entity != null)
            {
                if (!entity.GetAttributes(true, true, false).Contains(attribute))
                {
                    problems.AddError("{0} does not contain {1}.", entity.TypeAndName(false, true), attribute.TypeAndName(true, true))
                        .At(this);
                }
            }

			DataType attrType = DataType.FromAttribute(attribute);

			// Without a converter the attribute value is written directly, so its type must fit
			// the XML type.
			if (ConverterId == null)
			{
				// no converter, so type of attribute must match type of XML value
				if (!MappingElement.CheckType(attrType, XmlTypeWithContext))
					problems.AddError("{0} of type {1} is not compatible with XML type {2}.", attribute.TypeAndName(false, true), attribute.Type, XmlType).At(this);
			}
			else
			{
				// check parameter types of converter
				Microflow microflow = ConverterId.Resolve(this);
				if (microflow == null)
					return;
				List<DataType> types = (from p in microflow.GetParameters() select p.Type).ToList();
				// Zero or several parameters give the same error. Example: an Integer attribute
				// with a one-parameter converter taking String is reported only if Integer cannot
				// be used as String.
				if (types.Count == 1)
				{
					if (!attrType.CanBeUsedAs(types[0]))
						problems.AddError("Converter parameter type should be of type {0}, but is of type {1}.", attrType, types[0]).At(this);
				}
				else
				{
					problems.AddError("Converter should have exactly one parameter of type {0}.", attrType).At(this);
				}

				// The microflow resolved again here is known to be non-null, because the earlier
				// null case has already returned.
				DataType retType = ConverterId.Resolve(this).ReturnType;
				if (!MappingElement.CheckType(retType, XmlTypeWithContext))
					problems.AddError("Converter return type should match XML type {0}, but is of type {1}.", XmlType, retType).At(this);
			}
		}

		public override List<System.Windows.Forms.ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, System.Drawing.Point location)
		{
			List<System.Windows.Forms.ToolStripItem> items = new List<System.Windows.Forms.ToolStripItem>();

			string text1 = "Go to attribute";
			// The menu text shows the current identifier so the user can see the target before
			// navigating.
			if (AttributeId != null)
				text1 += " (" + AttributeId + ")";
			System.Windows.Forms.ToolStripItem item1 = new System.Windows.Forms.ToolStripMenuItem(text1
					, Zenranix.Modeler.Utility.ImageRegistry.Get(typeof(Attr)), delegate { Attr attr = AttributeId.Resolve(this); attr.GetDocument().Edit(attr); });
			// Enabled only when the attribute resolves, so the click handler's Resolve call finds
			// an attribute as long as the model has not changed since the menu was built.
			item1.Enabled = AttributeId != null && AttributeId.Resolve(this) != null;
			items.Add(item1);

			items.Add(new System.Windows.Forms.ToolStripSeparator());

			string text2 = "Go to converter";
			if (ConverterId != null)
				text2 += " (" + ConverterId + ")";
			System.Windows.Forms.ToolStripItem item2 = new System.Windows.Forms.ToolStripMenuItem(text2
					, Zenranix.Modeler.Utility.ImageRegistry.Get(typeof(Microflow)), delegate { ConverterId.Resolve(this).Edit(); });
			// Same guard for the converter, so Edit is called only when the microflow resolves.
			item2.Enabled = ConverterId != null && ConverterId.Resolve(this) != null;
			items.Add(item2);

			return items;
		}

        #endregion
    }
}
