/*
 * An object node in an export mapping tree that ties a schema object element to an entity source
 * and holds an ordered list of child mapping elements. Path lookup, schema comparison, the
 * completeness test and problem checking each handle this node first and then recurse into the
 * children. The entity, association, obtain-objects microflow call and not-found behaviour all
 * live in one ExportEntitySource. The public properties forward to it, and the protected setters
 * stored under the model names Entity, Association, ObtainObjectsMicroflowCall and
 * IfObjectNotFound write into it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ExportMappings", "ObjectMappingElement", JavaInterfaces = new[] { "IModelMappingElementContainerElement" })]
	[UINameAttribute("Object element")]
	public class ExportMappingObjectElement : ExportMappingNamedElement, IExportMappingElementContainerElement, IObjectMappingElement
	{
		// The not-found behaviour that the shorter constructors pass on to the entity source.
		public const ExportIfObjectNotFound DEFAULT_IF_OBJECT_NOT_FOUND = ExportIfObjectNotFound.Error;

		// Readonly, so DbChildren, AddChild and both Children views all see this one list
		// instance.
		private readonly List<ExportMappingElement> children;
		// Not readonly because the ExportEntitySource setter can replace it, and every forwarding
		// property reads whichever source is current at the time of the call.
		private ExportEntitySource exportEntitySource;

		public ExportMappingObjectElement(IExportMappingElementContainer container, ElementPath path, int minOccurs, int maxOccurs, bool nillable, EntityIdentifier entityId, AssociationIdentifier associationId, ExportMicroflowCall obtainObjectsMicroflow, ExportIfObjectNotFound exportIfObjectNotFound)
			: base(container, path, minOccurs, maxOccurs, nillable) {
			this.children = new List<ExportMappingElement>();
			// The entity source is created here with this element as its owner, so it exists
			// before any forwarding setter can run.
			this.exportEntitySource = new ExportEntitySource(this, entityId, associationId, obtainObjectsMicroflow, exportIfObjectNotFound);
		}

		public ExportMappingObjectElement(IExportMappingElementContainer container, ElementPath path, int minOccurs, int maxOccurs, bool nillable)
			: this(container, path, minOccurs, maxOccurs, nillable, null, null, null, DEFAULT_IF_OBJECT_NOT_FOUND) {
		}

		// Starts with an empty path, exactly one occurrence and not nillable, and goes through the
		// longer constructors, so an entity source is still created.
		[UsedImplicitly]
		private ExportMappingObjectElement(IExportMappingElementContainer container)
			: this(container, new ElementPath(), 1, 1, false) {
		}

		// These four setters write into the current entity source; if EntitySource is assigned
		// afterwards, the values written here go with the replaced source.
		[ModelProperty("Entity")]
		protected EntityIdentifier OldEntityId {
			set { exportEntitySource.EntityId = value; }
		}

		[ModelProperty("Association")]
		protected AssociationIdentifier OldAssociationId {
			set { exportEntitySource.AssociationId = value; }
		}

		[ModelProperty("ObtainObjectsMicroflowCall")]
		protected ExportMicroflowCall OldObtainObjectsMicroflowCall {
			set { exportEntitySource.ObtainObjectsMicroflowCall = value; }
		}

		[ModelProperty("IfObjectNotFound")]
		protected ExportIfObjectNotFound OldExportIfObjectNotFound {
			set { exportEntitySource.ExportIfObjectNotFound = value; }
		}

		[Browsable(false)]
		public string QualifiedNameAsString { get { return QualifiedName.ToString(); } }

		[Browsable(false)]
		public string TypeName { get { return Path.LastStep.QualifiedTypeName.Name; } }

		[UsedImplicitly]
		[DisplayName("Type")]
		[Category("Schema")]
		public string QualifiedTypeNameAsString { get { return Path.LastStep.QualifiedTypeName.ToString(); } }

		[ModelProperty("Children", RetentionType.AutoCreate)]
		[Browsable(false)]
		protected List<ExportMappingElement> DbChildren { get { return children; } }

		[Browsable(false)]
		public IEnumerable<IObjectMappingElement> Children {
			// Yields only children that implement IObjectMappingElement, whereas the explicit
			// IExportMappingElementContainer.Children at the end returns every child.
			get { return children.OfType<IObjectMappingElement>(); }
		}

		[ModelProperty("EntitySource", RetentionType.AutoCreate, JavaGetterIsOverride = true)]
		[Browsable(false)]
		public ExportEntitySource ExportEntitySource {
			get { return exportEntitySource; }
			set { exportEntitySource = value; }
		}

		[Browsable(false)]
		public IEntity Entity {
			get { return exportEntitySource.Entity; }
			set { exportEntitySource.Entity = value; }
		}

		[Browsable(false)]
		public IAssociation Association {
			get { return exportEntitySource.Association; }
			set { exportEntitySource.Association = value; }
		}

		// Returns this node on an exact match and prunes any branch whose path does not start with
		// this one. Otherwise it returns the first non-null result from the children, asked in
		// list order.
		internal override ExportMappingNamedElement FindElementByPath(ElementPath path) {
			if(Path == path)
				return this;
			if(!path.StartsWith(Path))
				return null;
			return children.Select(child => child.FindElementByPath(path)).FirstOrDefault(result => result != null);
		}

		internal override bool CheckAgainstSchema(Element element) {
			if(!base.CheckAgainstSchema(element))
				return false;
			if(element == null || !element.IsObjectType)
				return false;
			var originalNodes = new HashSet<ExportMappingElement>();
			// Group elements are replaced by their own children, one level deep, so members of a
			// group are matched as if they were direct children of this element.
			var elements = element.Children.SelectMany(e => e.Type == ElementType.Group? e.Children : ObjectUtil.Singleton(e));
			foreach(Element e in elements) {
				ExportMappingElement originalNode = FindEquivalentChildElement(this, e);
				// A required schema child (MinOccurs above zero) must have a mapped counterpart;
				// an optional one may be missing.
				if(e.MinOccurs > 0 && originalNode == null)
					return false;
				if(originalNode != null && !originalNode.CheckAgainstSchema(e))
					return false;
				if(originalNode != null)
					originalNodes.Add(originalNode);
			}
			// Every mapped child must have matched some schema child; a child with no matching
			// schema child makes the whole element fail.
			if(!children.All(originalNodes.Contains))
				return false;
			return true;
		}

		internal override bool IsEverythingMapped() {
			// The entity is required only when MustBeMapped is true; the children are still
			// checked either way.
			if(MustBeMapped && exportEntitySource.EntityId == null)
				return false;
			return children.All(child => child.IsEverythingMapped());
		}

		[Browsable(false)]
		public bool MustBeMapped {
			// True for a repeating element, for one with at least one value child, or for an
			// alternative inside a choice. A single object that is not in a choice and has only
			// object children may therefore leave the entity unset.
			get { return this.IsMany || this.GetChildren<ExportMappingValueElement>().Count > 0 || this.Container is ExportMappingChoiceElement; }
		}

		public List<TElement> GetChildren<TElement>() {
			return children.OfType<TElement>().ToList();
		}

		internal override void Check(Problems problems) {
			// With no root, or with no schema element at this path, the unsupported-element error
			// is skipped.
			Element root = GetDocument().GetRootElement();
			Element element = root == null ? null : root.FindElementByPath(Path);

			if (element != null && element.IsObjectType && !element.SchemaType.SupportedByExport)
				problems.AddError("This element is not supported in Domain-to-XML mappings.").At(this);

			// Problems from the entity source and from every child go into the same collection as
			// this element's own errors.
			exportEntitySource.Check(problems);
			foreach(ExportMappingElement child in children) {				
				child.Check(problems);
			}
		}

		public ICustomTypeDescriptor GetCustomProperties() {
			return PropertiesControl.GetCustomTypeDescriptor(new ExportMappingObjectProperties(this), this);
		}

		[Browsable(false)]
		public bool IsChoiceAlternative {
			get { return Container is ExportMappingChoiceElement; }
		}

		IEnumerable<ExportMappingElement> IExportMappingElementContainer.Children { get { return children; } }

		public void AddChild(ExportMappingElement child) {
			children.Add(child);
		}
	}
}
