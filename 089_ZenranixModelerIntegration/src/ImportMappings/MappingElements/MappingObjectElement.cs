/*
 * Maps one object-level schema element onto a domain entity and holds the nested mapping elements
 * beneath it as a tree. Each persisted property is kept in an undo-aware wrapper, and most public
 * setters run inside an UndoManager step so that editor changes can be undone. The lookup, schema,
 * completeness, usage and validation passes each handle this node and then recurse into the
 * children. GetAllowedAssociations works out which associations can link this entity to the parent
 * element's entity or the mapping's parameter, and Check uses that list. The context menu lets the
 * user pick the entity or open the entity and the custom microflow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ImportMappings.MappingElements
{
	[UINameAttribute("Object element"), ModelClassAttribute("ImportMappings", "ObjectMappingElement")]
	public class MappingObjectElement : MappingElement, IMappingElementContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext
	{
		public const string MAPPING_PARAMETER_KEY = "(parameter)";

		public const string MAPPING_PARENT_KEY = "(parent)";

		/// <summary>
		/// DbChildren (for persistence) and Children (for callers) both return this same list
		/// instance.
		/// </summary>
		private readonly UndoAwareList<MappingElement> children;

		private readonly UndoAware<EntityIdentifier> _entityId;

		private readonly UndoAware<ObjectHandlingEnum> _objectHandling;

		private readonly UndoAware<MicroflowCall> _customHandlerCall;

		private readonly UndoAware<ObjectHandlingBackupEnum> _objectHandlingBackup;

		private readonly UndoAware<AssociationIdentifier> _associationId;

		[DisplayName("Type"), Category("Schema")]
		public string TypeName
		{
			get
			{
				// Takes the qualified type of the last step in this element's path, which is the
				// innermost schema element this node maps.
				return Path.LastStep.QualifiedTypeName.ToString();
			}
		}

		[Browsable(false), ModelProperty("Children", RetentionType.Persistent)]
		protected UndoAwareList<MappingElement> DbChildren
		{
			get
			{
				return children;
			}
		}

		[Browsable(false)]
		public IList<MappingElement> Children
		{
			get
			{
				return children;
			}
		}

		[ModelProperty("Entity", RetentionType.Persistent), DisplayName("Entity"), Category("Object mapping")]
		public EntityIdentifier EntityId
		{
			get
			{
				return _entityId.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "entity", delegate
				{
					_entityId.Value = value;
				});
			}
		}

		[Browsable(false)]
		public AbstractAssociation Association
		{
			get
			{
				// Resolves the stored identifier in this element's context. The setter stores the
				// association's Identifier, with null given as the fallback value.
				return AssociationId.ApplyResolve<AbstractAssociation>(this);
			}
			set
			{
				AssociationId = ObjectUtil.Apply<AbstractAssociation, AssociationIdentifier>(value, (AbstractAssociation v) => v.Identifier, null);
			}
		}

		[ModelProperty("Association", RetentionType.Persistent), Category("Object mapping"), DisplayName("Association to parent")]
		public AssociationIdentifier AssociationId
		{
			get
			{
				return _associationId.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "assocation", delegate
				{
					_associationId.Value = value;
				});
			}
		}

		/// <summary>
		/// This is the raw persisted accessor with no undo step. Editors go through ObjectHandling,
		/// which wraps it.
		/// </summary>
		[ModelProperty("ObjectHandling", RetentionType.Persistent)]
		internal ObjectHandlingEnum DbObjectHandling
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

		[DisplayName("To obtain objects"), Category("Object mapping"), DefaultValue(ObjectHandlingEnum.Create), TypeConverter(typeof(MxEnumConverter))]
		public ObjectHandlingEnum ObjectHandling
		{
			get
			{
				return DbObjectHandling;
			}
			internal set
			{
				UndoManager.PropDo(this, "object handling", delegate
				{
					DbObjectHandling = value;
					// Switching to Custom creates a handler call owned by this element if none
					// exists, and switching away drops it. Because both happen in the same undo
					// step as the handling change, undo reverts them together. Check relies on
					// Custom having a non-null handler call.
					if (value == ObjectHandlingEnum.Custom && CustomHandlerCall == null)
					{
						CustomHandlerCall = new MicroflowCall(this);
					}
					else
					{
						if (value != ObjectHandlingEnum.Custom && CustomHandlerCall != null)
						{
							CustomHandlerCall = null;
						}
					}
				});
			}
		}

		[ModelProperty("CustomHandlerCall", RetentionType.Persistent), Category("Object mapping"), DisplayName("Microflow to obtain objects")]
		public MicroflowCall CustomHandlerCall
		{
			get
			{
				return _customHandlerCall.Value;
			}
			internal set
			{
				// This setter opens no undo step of its own. ObjectHandling calls it inside its
				// PropDo.
				_customHandlerCall.Value = value;
			}
		}

		[ModelProperty("ObjectHandlingBackup", RetentionType.Persistent), Category("Object mapping"), DisplayName("If not found"), DefaultValue(ObjectHandlingBackupEnum.Create)]
		public ObjectHandlingBackupEnum ObjectHandlingBackup
		{
			get
			{
				// When handling is Create, the getter always reports Create and ignores the stored
				// backup. The stored value is kept, so switching handling to Find shows it again.
				return (ObjectHandling != ObjectHandlingEnum.Create) ? _objectHandlingBackup.Value : ObjectHandlingBackupEnum.Create;
			}
			internal set
			{
				UndoManager.PropDo(this, "object handling backup", delegate
				{
					_objectHandlingBackup.Value = value;
				});
			}
		}

		[Browsable(false)]
		public Entity Entity
		{
			get
			{
				return EntityId.ApplyResolve<Entity>(this);
			}
			set
			{
				EntityId = ObjectUtil.Apply<Entity, EntityIdentifier>(value, (Entity v) => v.Identifier, null);
			}
		}

		public MappingObjectElement(IMappingElementContainer container, ElementPath path, bool occursMoreThanOnce, string occurrence, EntityIdentifier entityId, ObjectHandlingEnum objectHandling, MicroflowCall customHandlerCall, ObjectHandlingBackupEnum objectHandlingBackup, AssociationIdentifier associationId) : base(container, path, occursMoreThanOnce, occurrence)
		{
			children = new UndoAwareList<MappingElement>(this);
			_entityId = new UndoAware<EntityIdentifier>(this, entityId);
			_objectHandling = new UndoAware<ObjectHandlingEnum>(this, objectHandling);
			_customHandlerCall = new UndoAware<MicroflowCall>(this, customHandlerCall);
			if (customHandlerCall != null)
			{
				// The supplied call is re-parented to this element so that it resolves against
				// this context.
				customHandlerCall.Container = this;
			}
			_objectHandlingBackup = new UndoAware<ObjectHandlingBackupEnum>(this, objectHandlingBackup);
			_associationId = new UndoAware<AssociationIdentifier>(this, associationId);
		}

		/// <summary>
		/// Defaults to no entity, no association, no handler call, and Create for both the handling
		/// and its backup.
		/// </summary>
		public MappingObjectElement(IMappingElementContainer container, ElementPath path, bool occursMoreThanOnce, string occurrence) : this(container, path, occursMoreThanOnce, occurrence, null, ObjectHandlingEnum.Create, null, ObjectHandlingBackupEnum.Create, null)
		{
		}

		/// <summary>
		/// Marked as used implicitly, so it is invoked without a direct call site. It starts with
		/// an empty path, a single occurrence "1" and all the defaults above.
		/// </summary>
		[UsedImplicitly]
		private MappingObjectElement(IMappingElementContainer container) : this(container, new ElementPath(), false, "1")
		{
		}

		public void AddChild(MappingElement child)
		{
			UndoManager.Do(this, "add XML mapping element", () => children.Add(child));
		}

		internal override MappingElement FindElementByPath(ElementPath path)
		{
			// An exact path match returns this element. A path outside this element's path prunes
			// the whole subtree. Otherwise the children are searched depth-first and the first hit
			// wins. Example: with a path of A/B, a query for A/B/C descends into the children and
			// a query for A/X returns null.
			if (Path == path)
			{
				return this;
			}
			if (!path.StartsWith(Path))
			{
				return null;
			}
			foreach (MappingElement mappingElement in Children)
			{
				MappingElement mappingElement2 = mappingElement.FindElementByPath(path);
				if (mappingElement2 != null)
				{
					return mappingElement2;
				}
			}
			return null;
		}

		internal override bool CheckAgainstSchema(Element element)
		{
			// The base check runs first. Each child is then checked against the same schema
			// element, and the loop stops at the first failure.
			if (!base.CheckAgainstSchema(element))
			{
				return false;
			}
			foreach (MappingElement mappingElement in Children)
			{
				if (!mappingElement.CheckAgainstSchema(element))
				{
					return false;
				}
			}
			return true;
		}

		internal override bool IsEverythingMapped()
		{
			// A missing entity makes the subtree count as incomplete, even if every child is
			// mapped.
			if (EntityId == null)
			{
				return false;
			}
			foreach (MappingElement mappingElement in Children)
			{
				if (!mappingElement.IsEverythingMapped())
				{
					return false;
				}
			}
			return true;
		}

		public List<TElement> GetChildren<TElement>() where TElement : MappingElement
		{
			List<TElement> list = new List<TElement>();
			foreach (MappingElement mappingElement in children)
			{
				// The is-test also keeps subclasses of TElement. Children stay in their stored
				// order.
				if (mappingElement is TElement)
				{
					list.Add((TElement)((object)mappingElement));
				}
			}
			return list;
		}

		public List<AbstractAssociation> GetAllowedAssociations()
		{
			List<AbstractAssociation> list = new List<AbstractAssociation>();
			Entity entity = Entity;
			Entity entity2 = null;
			// The parent entity comes from an enclosing object element, or from the import
			// mapping's parameter at top level.
			MappingObjectElement mappingObjectElement = Container as MappingObjectElement;
			if (mappingObjectElement != null)
			{
				entity2 = mappingObjectElement.Entity;
			}
			else
			{
				if (Container is ImportMapping)
				{
					entity2 = ((ImportMapping)Container).Parameter;
				}
			}
			// Without both entities no association can qualify, so an empty list is returned.
			if (entity2 == null || entity == null)
			{
				return list;
			}
			foreach (AbstractAssociation abstractAssociation in entity.GetAssociations(true, AssociationDirection.Both, AssociationType.All, false))
			{
				// The parent entity must be a specialization of the association's other side. For
				// a repeating element, a Reference association also needs a single owner, and this
				// entity must own it. Other association types pass without that ownership test.
				if (entity2.IsSpecializationOf(abstractAssociation.OtherSide(entity)) && (!IsMany || abstractAssociation.Type != AssociationType.Reference || (abstractAssociation.Owner != AssociationOwner.Both && entity.IsOwnerOf(abstractAssociation))))
				{
					list.Add(abstractAssociation);
				}
			}
			return list;
		}

		public override void CollectUsages(Usages usages)
		{
			usages.AddUsage(this, EntityId, "");
			usages.AddUsage(this, AssociationId, "");
			if (CustomHandlerCall != null)
			{
				CustomHandlerCall.CollectUsages(usages);
			}
			foreach (MappingElement mappingElement in children)
			{
				mappingElement.CollectUsages(usages);
			}
		}

		internal override void Check(Problems problems)
		{
			// The assigned association is rejected when it is not in the allowed list, for example
			// after the parent's entity has changed.
			if (AssociationId != null && !GetAllowedAssociations().Contains(AssociationId.Resolve(this)))
			{
				Description description = Description.TypeAndName(AssociationId, true, true);
				problems.AddError("Invalid {0}.", new object[]
				{
					description
				}).At(this);
			}
			// True when any direct value child is marked as a key.
			bool flag = GetChildren<MappingValueElement>().Exists((MappingValueElement valueElement) => valueElement.IsKey);
			// Keys are rejected for Create and Custom but required for Find. Other handling values
			// get neither check.
			if ((ObjectHandling == ObjectHandlingEnum.Create || ObjectHandling == ObjectHandlingEnum.Custom) && flag)
			{
				problems.AddError("Object element cannot have a key defined if object handling is set to '{0}'.", new object[]
				{
					EnumUtil.GetCaption<ObjectHandlingEnum>(ObjectHandling)
				}).At(this);
			}
			if (ObjectHandling == ObjectHandlingEnum.Find && !flag)
			{
				problems.AddError("Object element must have a key defined if object handling is set to 'Search for an object'.", new object[0]).At(this);
			}
			if (ObjectHandling == ObjectHandlingEnum.Custom)
			{
				DataType dataType = (EntityId == null) ? DataType.Unknown : DataType.Object(EntityId, this);
				// The handler call is non-null here because the ObjectHandling setter creates it
				// on switching to Custom. Without an entity it is checked against an unknown data
				// type.
				CustomHandlerCall.Check(problems, dataType);
			}
			// Collects the attribute names of the mapped value children. Duplicates compares them
			// case-insensitively, so "Name" and "name" clash, and one error is raised for each
			// name it returns.
			IEnumerable<string> items = this.GetChildren<MappingValueElement>().Where(delegate(MappingValueElement valueElement)
			{
				return valueElement.AttributeId != null;
			}).Select(delegate(MappingValueElement valueElement)
			{
				return valueElement.AttributeId.Name;
			});
			foreach (string text in EnumerableUtil.Duplicates<string, string>(items, s => s, StringComparer.InvariantCultureIgnoreCase))
			{
				problems.AddError("Attribute '{0}' is mapped more than once.", new object[]
				{
					text
				}).At(this);
			}
			if (EntityId != null)
			{
				Entity entity = EntityId.Resolve(this);
				// Find is disallowed only when the entity resolves and is not persistable. An
				// unresolved entity is skipped here.
				if (entity != null && !entity.Persistable && ObjectHandling == ObjectHandlingEnum.Find)
				{
					Description description2 = Description.TypeAndName(entity, true, true);
					problems.AddError("Searching for an object is not allowed for the {0}, because it is not persistable.", new object[]
					{
						description2
					}).At(this);
				}
			}
			// The children are validated after this element, so their errors follow its errors.
			foreach (MappingElement mappingElement in children)
			{
				mappingElement.Check(problems);
			}
		}

		public override List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			List<ToolStripItem> list = new List<ToolStripItem>();
			list.Add(new ToolStripMenuItem("Select entity...", ImageRegistry.Get(typeof(Entity)), delegate(object s, EventArgs e)
			{
				// The chooser is scoped to this module and preselects the current entity.
				// Assigning through Entity records an undoable change, and cancelling leaves the
				// entity unchanged.
				Option<Entity> option = CommonSelectors.SelectEntity(GetModule(), Entity, true);
				if (option.HasValue)
				{
					Entity = option.Value;
				}
			}));
			string text = "Go to entity";
			if (EntityId != null)
			{
				// The label shows the entity identifier when one is set.
				object obj = text;
				text = string.Concat(new object[]
				{
					obj,
					" (",
					EntityId,
					")"
				});
			}
			list.Add(new ToolStripMenuItem(text, ImageRegistry.Get(typeof(Entity)), delegate(object param0, EventArgs param1)
			{
				// This handler assumes the entity resolves. The Enabled flag below guards that,
				// but it is evaluated only once, when the menu is built.
				Entity entity = EntityId.Resolve(this);
				entity.GetDocument().Edit(entity, false, "");
			})
			{
				Enabled = (EntityId != null && EntityId.Resolve(this) != null)
			});
			list.Add(new ToolStripSeparator());
			string text2 = "Go to custom object handler";
			// The label shows the microflow identifier only when a handler call with a microflow
			// is present.
			if (CustomHandlerCall != null && CustomHandlerCall.MicroflowId != null)
			{
				object obj2 = text2;
				text2 = string.Concat(new object[]
				{
					obj2,
					" (",
					CustomHandlerCall.MicroflowId,
					")"
				});
			}
			list.Add(new ToolStripMenuItem(text2, ImageRegistry.Get(typeof(Microflow)), delegate(object s, EventArgs e)
			{
				(CustomHandlerCall.MicroflowId.Resolve(this) as IDocument).Edit(null, false, "");
			})
			{
				// The item is enabled only when the whole chain resolves, because the handler
				// dereferences each part without checks.
				Enabled = (CustomHandlerCall != null && CustomHandlerCall.MicroflowId != null && CustomHandlerCall.MicroflowId.Resolve(this) != null)
			});
			return list;
		}
	}
}
