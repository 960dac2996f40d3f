/*
 * Represents one object node in an import mapping tree, binding a schema element path to an
 * entity, an optional association to the parent object, and a rule for obtaining objects: create,
 * find, or call a custom microflow, with a fallback when nothing is found. Child elements sit in
 * an owned, undo-aware list, and path lookup, schema checks, completeness checks and validation
 * all recurse through them. Public setters route edits through UndoManager so they can be undone.
 * Changing ImportObjectHandling also creates or removes CustomHandlerCall to match the chosen
 * mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[UINameAttribute("Object element"), ModelClass("ImportMappings", "ObjectMappingElement")]
	public class ImportMappingObjectElement : ImportMappingElement, IImportMappingElementContainer
    {
        public const string MAPPING_PARAMETER_KEY = "(parameter)";
        public const string MAPPING_PARENT_KEY = "(parent)";

		/// <summary>
		/// Holds both value elements and nested object elements; Children and GetChildren&lt;T&gt;
		/// filter this one list by type.
		/// </summary>
		readonly UndoAwareList<ImportMappingElement> children;
		private readonly UndoAware<EntityIdentifier> _entityId;
		private readonly UndoAware<ImportObjectHandlingEnum> _objectHandling;
		private readonly UndoAware<ImportMicroflowCall> _customHandlerCall;
		private readonly UndoAware<ImportObjectHandlingBackupEnum> _objectHandlingBackup;
		private readonly UndoAware<AssociationIdentifier> _associationId;

		public ImportMappingObjectElement(IImportMappingElementContainer container, ElementPath path, bool isMany, string occurrence, EntityIdentifier entityId, ImportObjectHandlingEnum importObjectHandling, ImportMicroflowCall customHandlerCall, ImportObjectHandlingBackupEnum importObjectHandlingBackup, AssociationIdentifier associationId)
			: base(container, path, isMany, occurrence)
		{
			this.children = new UndoAwareList<ImportMappingElement>(this);
			this._entityId = new UndoAware<EntityIdentifier>(this, entityId);
			this._objectHandling = new UndoAware<ImportObjectHandlingEnum>(this, importObjectHandling);
			this._customHandlerCall = new UndoAware<ImportMicroflowCall>(this, customHandlerCall);
			// The handler call's container is pointed at this element so the call is owned by it;
			// with no call passed, nothing is attached.
			if (customHandlerCall != null)
			{
				customHandlerCall.Container = this;
			}
			this._objectHandlingBackup = new UndoAware<ImportObjectHandlingBackupEnum>(this, importObjectHandlingBackup);
			this._associationId = new UndoAware<AssociationIdentifier>(this, associationId);
		}

		/// <summary>
		/// Defaults to no entity, no association, no handler call, and Create for both the handling
		/// mode and its fallback.
		/// </summary>
		public ImportMappingObjectElement(IImportMappingElementContainer container, ElementPath path, bool isMany, string occurrence)
            : this(container, path, isMany, occurrence, null, ImportObjectHandlingEnum.Create, null, ImportObjectHandlingBackupEnum.Create, null)
		{ }

		/// <summary>
		/// Builds an element with an empty path, non-repeating, with occurrence "1".
		/// </summary>
		[UsedImplicitly]
		ImportMappingObjectElement(IImportMappingElementContainer container)
			: this(container, new ElementPath(), false, "1")
		{ }

		[Browsable(false)]
		public string TypeName
		{
			get
			{
				// Only the name part of the last path step's qualified type;
				// QualifiedTypeNameAsString gives the full qualified form.
				return Path.LastStep.QualifiedTypeName.Name;
			}
		}

		[UsedImplicitly, Category("Schema"), DisplayName("Type")]
		public string QualifiedTypeNameAsString
		{
			get { return Path.LastStep.QualifiedTypeName.ToString(); }
		}

		[ModelProperty("Children", RetentionType.Owned), Browsable(false)]
		protected UndoAwareList<ImportMappingElement> DbChildren
		{
			get { return children; }
		}

		[Browsable(false)]
		public IEnumerable<IObjectMappingElement> Children
		{
			get
			{
				// Yields only children that implement IObjectMappingElement; other entries in the
				// list are skipped.
				return children.OfType<IObjectMappingElement>();
			}
		}

		[DisplayName("Entity"), ModelProperty("Entity", RetentionType.ByExplicitId), Category("Object mapping")]
		public EntityIdentifier EntityId
		{
			get
			{
				return _entityId.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "entity", () => _entityId.Value = value);
			}
		}

		[Browsable(false)]
		public IAssociation Association
		{
			get { return Common.IdentifierUtil.ApplyResolve(AssociationId, this); }
			set
			{
				AssociationId = ObjectUtil.Apply(value, v => v.Identifier);
			}
		}

		[ModelProperty("Association", RetentionType.ByExplicitId), Category("Object mapping"), DisplayName("Association to parent")]
		public AssociationIdentifier AssociationId
		{
			get
			{
				return _associationId.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "assocation", () => _associationId.Value = value);
			}
		}

		/// <summary>
		/// Reads and writes the stored mode without an undo entry; the public ImportObjectHandling
		/// setter calls it inside its own PropDo action.
		/// </summary>
		[ModelProperty("ObjectHandling", RetentionType.ByValue)]
		internal ImportObjectHandlingEnum DbImportObjectHandling
		{
			get
			{
				return _objectHandling.Value;
			}
			set
			{
				_objectHandling.Value = value;
			}
		}

		[Category("Object mapping"), TypeConverter(typeof(MxEnumConverter)), DefaultValue(ImportObjectHandlingEnum.Create), DisplayName("To obtain objects")]
		public ImportObjectHandlingEnum ImportObjectHandling
		{
			get
			{
				return this.DbImportObjectHandling;
			}
			internal set
			{
				// The mode change and the matching handler-call change run in one undo action, so
				// they are undone together. For example, switching to Custom with no call creates
				// a new ImportMicroflowCall(this), and switching from Custom to Find clears it.
				UndoManager.PropDo(this, "object handling", () =>
				{
					this.DbImportObjectHandling = value;

					if (value == ImportObjectHandlingEnum.Custom && CustomHandlerCall == null)
						CustomHandlerCall = new ImportMicroflowCall(this);

					if (value != ImportObjectHandlingEnum.Custom && CustomHandlerCall != null)
						CustomHandlerCall = null;
				});
			}
		}
		[ModelProperty("CustomHandlerCall", RetentionType.Owned), DisplayName("Microflow to obtain objects"), Category("Object mapping")]
		public ImportMicroflowCall CustomHandlerCall
		{
			get
			{
				return _customHandlerCall.Value;
			}
			// Has no undo wrapping of its own; the shown caller runs it inside the
			// ImportObjectHandling undo action.
			internal set
			{
				_customHandlerCall.Value = value;
			}
		}

		[DisplayName("If not found"), DefaultValue(ImportObjectHandlingBackupEnum.Create), ModelProperty("ObjectHandlingBackup", RetentionType.ByValue), Category("Object mapping")]
		public ImportObjectHandlingBackupEnum ImportObjectHandlingBackup
		{
			get
			{
				// The stored fallback is reported only when the mode is not Create. With mode
				// Create and a stored fallback of anything else, this still returns Create.
				return ImportObjectHandling != ImportObjectHandlingEnum.Create ? _objectHandlingBackup.Value : ImportObjectHandlingBackupEnum.Create;
			}
			internal set
			{
				UndoManager.PropDo(this, "object handling backup", () => _objectHandlingBackup.Value = value);
			}
		}

		[Browsable(false)]
		public IEntity Entity
		{
			get { return Common.IdentifierUtil.ApplyResolve(EntityId, this); }
			set
			{
				EntityId = ObjectUtil.Apply(value, v => v.Identifier);
			}
		}

		public void AddChild(ImportMappingElement child)
		{
			// Adding a child is recorded as one undoable step.
			UndoManager.Do(this, "add XML mapping element", () => children.Add(child));
		}

		/// <summary>
		/// Returns this element on an exact path match. It prunes the whole subtree when the target
		/// does not start with this path; otherwise it returns the first match found depth-first
		/// among the children.
		/// </summary>
		internal override ImportMappingElement FindElementByPath(ElementPath path)
		{
			if (Path == path)
				return this;
			if (!path.StartsWith(Path))
				return null;
			foreach (var sub in children)
			{
				ImportMappingElement found = sub.FindElementByPath(path);
				if (found != null)
					return found;
			}
			return null;
		}

		internal override bool CheckAgainstSchema(Element element)
		{
			// The base check runs first, then every child is checked against the same schema
			// element, stopping at the first failure.
			if (!base.CheckAgainstSchema(element))
				return false;

			foreach (ImportMappingElement sub in children)
				if (!sub.CheckAgainstSchema(element))
					return false;
			return true;
		}

		internal override bool IsEverythingMapped()
		{
			// An element counts as mapped only if it has an entity and every descendant is mapped
			// too.
			if (EntityId == null)
				return false;

			foreach (ImportMappingElement sub in children)
				if (!sub.IsEverythingMapped())
					return false;

			return true;
		}

		public List<TElement> GetChildren<TElement>()
		{
			return children.OfType<TElement>().ToList();
		}

		/// <summary>
		/// Finds the parent entity from the enclosing object element, or from the mapping's
		/// Parameter at the top level. It returns an empty list when either entity is unknown. An
		/// association qualifies if its other side is one the parent entity specializes.
		/// </summary>
		public List<IAssociation> GetAllowedAssociations()
		{
			List<IAssociation> associations = new List<IAssociation>();

			IEntity sourceEntity = Entity;
			IEntity parentEntity = null;

			ImportMappingObjectElement parentElement = Container as ImportMappingObjectElement;
			if (parentElement != null)
				parentEntity = parentElement.Entity;
			else if (Container is ImportMapping)
				parentEntity = ((ImportMapping)Container).Parameter;

			if (parentEntity == null || sourceEntity == null)
				return associations;

			foreach (IAssociation assoc in sourceEntity.GetAssociations(true, AssociationDirection.Parent, AssociationType.Assocation | AssociationType.Reference, false))
			{
				if (parentEntity.IsSpecializationOf(assoc.OtherSide(sourceEntity)))
				{
					// For a repeating element, a reference association is excluded when both sides
					// own it or when the source entity does not own it.
					if (IsMany && assoc.Type == AssociationType.Reference && (assoc.Owner == AssociationOwner.Both || !sourceEntity.IsOwnerOf(assoc)))
						continue;
					associations.Add(assoc);
				}
			}

			return associations;
		}

		public void CollectUsages(AddUsageCallback usages)
		{
			usages(this, EntityId);
			usages(this, AssociationId);
		}

		internal override void Check(Problems problems)
		{
			// A set association must still be among those GetAllowedAssociations returns, so it is
			// resolved and compared after any entity or parent change.
			if (AssociationId != null && !GetAllowedAssociations().Contains(AssociationId.Resolve(this)))
				problems.AddError("Invalid {0}.", Description.TypeAndName(AssociationId)).At(this);

			// Key rules per mode: Create and Custom must have no key value element, while Find
			// needs at least one.
			bool isKeyMapped = GetChildren<ImportMappingValueElement>().Exists(valueElement => valueElement.IsKey);

			if (ImportObjectHandling == ImportObjectHandlingEnum.Create || ImportObjectHandling == ImportObjectHandlingEnum.Custom)
			{
				if (isKeyMapped)
				{
					problems.AddError("Object element cannot have a key defined if object handling is set to '{0}'.", ImportObjectHandling.GetCaption()).At(this);
				}
			}

			if (this.ImportObjectHandling == ImportObjectHandlingEnum.Find && !isKeyMapped)
			{
				problems.AddError("Object element must have a key defined if object handling is set to 'Search for an object'.").At
					(this);
			}

			if (ImportObjectHandling == ImportObjectHandlingEnum.Custom)
			{
				// The handler call is checked against the object type of the mapped entity, or
				// against Unknown when no entity is set. The ImportObjectHandling setter creates
				// the call when switching to Custom.
				DataType type = EntityId == null ? DataType.Unknown : DataType.Object(EntityId, this);
				CustomHandlerCall.Check(problems, type);
			}

			IEnumerable<string> attrids = from valueElement in GetChildren<ImportMappingValueElement>()
										  where valueElement.AttributeId != null
										  select valueElement.AttributeId.Name;

			// Attribute names are compared ignoring case, so mapping "Name" and "name" counts as a
			// duplicate; each duplicate name yielded produces one error.
			foreach (string s in EnumerableUtil.Duplicates(attrids, s => s, StringComparer.InvariantCultureIgnoreCase))
			{
				problems.AddError("Attribute '{0}' is mapped more than once.", s).At(this);
			}

			if (EntityId != null)
			{
				IEntity entity = EntityId.Resolve(this);
				// Find is rejected for a non-persistable entity; an entity id that does not
				// resolve skips this check.
				if (entity != null && !entity.Persistable && ImportObjectHandling == ImportObjectHandlingEnum.Find)
				{
					problems.AddError("Searching for an object is not allowed for the {0}, because it is not persistable.", Description.TypeAndName(entity)).At(this);
				}
			}

			// Children are validated after this element, so their problems follow the parent's in
			// the list.
			foreach (ImportMappingElement sub in children)
				sub.Check(problems);
		}
	}
}
