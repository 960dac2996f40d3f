/*
 * Records, for one export-mapping element, which entity supplies the exported objects and how they
 * are obtained: through an association from the entity of an enclosing object element, or through
 * a microflow call. Entity and association are stored as identifiers in UndoAware fields and
 * resolved against the model on every read of Entity or Association. Check,
 * GetAllowedAssociations, GetAllowedArguments and FindContainerEntity all climb through
 * Container.Container and further MappingObjectElement ancestors to reach enclosing entities. The
 * context menu, usage collection and property collection expose this same state to the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.StateMachines.Transitions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Property;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
	[ModelClass("ExportMappings", "EntitySource")]
	public class EntitySource : DocumentObject<IMappingElementContainerElement>
	{
		private readonly UndoAware<AssociationIdentifier> _associationId;

		private readonly UndoAware<EntityIdentifier> _entityId;

		private readonly UndoAware<MicroflowCall> _obtainObjectsMicroflowCall;

		private readonly UndoAware<IfObjectNotFound> ifObjectNotFound;

		/// <summary>
		/// Starts with no entity, association or microflow, and with IfObjectNotFound set to
		/// Ignore.
		/// </summary>
		[UsedImplicitly]
		public EntitySource(IMappingElementContainerElement container)
			: this(container, null, null, null, IfObjectNotFound.Ignore)
		{
		}

		public EntitySource(IMappingElementContainerElement container, EntityIdentifier entityId, AssociationIdentifier associationId, MicroflowCall obtainObjectsMicroflow, IfObjectNotFound ifObjectNotFound)
			: base(container)
		{
			_entityId = new UndoAware<EntityIdentifier>(this, entityId);
			_associationId = new UndoAware<AssociationIdentifier>(this, associationId);
			_obtainObjectsMicroflowCall = new UndoAware<MicroflowCall>(this, obtainObjectsMicroflow);
			// The microflow call may be null; when given, it is re-parented to this source.
			if (obtainObjectsMicroflow != null)
			{
				obtainObjectsMicroflow.Container = this;
			}
			this.ifObjectNotFound = new UndoAware<IfObjectNotFound>(this, ifObjectNotFound);
		}

		/// <summary>
		/// Only the identifier is stored, so each read resolves the entity again in this object's
		/// context.
		/// </summary>
		public Entity Entity
		{
			get
			{
				return EntityId.ApplyResolve(this);
			}
			set
			{
				EntityId = ObjectUtil.Apply(value, (Entity v) => v.Identifier, null);
			}
		}

		[ModelProperty("Entity", RetentionType.Required)]
		[Category("Object mapping")]
		[DisplayName("Entity")]
		public EntityIdentifier EntityId
		{
			get
			{
				return _entityId.Value;
			}
			// The change is wrapped in UndoManager.PropDo so it becomes one undoable step.
			internal set
			{
				UndoManager.PropDo(this, "entity", delegate
				{
					_entityId.Value = value;
				});
			}
		}

		public AbstractAssociation Association
		{
			get
			{
				return AssociationId.ApplyResolve(this);
			}
			set
			{
				AssociationId = ObjectUtil.Apply(value, (AbstractAssociation v) => v.Identifier, null);
			}
		}

		[Category("Object mapping")]
		[DisplayName("Association to obtain objects")]
		[ModelProperty("Association", RetentionType.Required)]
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

		[ModelProperty("ObtainObjectsMicroflowCall", RetentionType.Required)]
		[Category("Object mapping")]
		[DisplayName("Microflow to obtain objects")]
		public MicroflowCall ObtainObjectsMicroflowCall
		{
			get
			{
				return _obtainObjectsMicroflowCall.Value;
			}
			internal set
			{
				_obtainObjectsMicroflowCall.Value = value;
			}
		}

		[Category("Object mapping")]
		[DefaultValue(IfObjectNotFound.Error)]
		[DisplayName("If not found")]
		[ModelProperty("IfObjectNotFound", RetentionType.Required)]
		public IfObjectNotFound IfObjectNotFound
		{
			get
			{
				return ifObjectNotFound.Value;
			}
			internal set
			{
				UndoManager.PropDo(this, "if not found", delegate
				{
					ifObjectNotFound.Value = value;
				});
			}
		}

		/// <summary>
		/// Builds the entity items through a pointer that reads and writes the Entity property,
		/// then a separator and a "Go to microflow" item, which is disabled when no microflow is
		/// set.
		/// </summary>
		public List<ToolStripItem> GetContextMenuItems()
		{
			List<ToolStripItem> list = new List<ToolStripItem>();
			AddEntityItems(this, PointerUtil.New(() => Entity, delegate(Entity v)
			{
				Entity = v;
			}), list);
			list.Add(new ToolStripSeparator());
			string text = "Go to microflow";
			// The microflow is captured once when the menu is built, and the click handler opens
			// that captured value; with microflow M the label reads "Go to microflow (M)".
			Microflow microflow = ((ObtainObjectsMicroflowCall == null) ? null : ObtainObjectsMicroflowCall.Microflow);
			if (microflow != null)
			{
				text = text + " (" + microflow + ")";
			}
			ToolStripItem toolStripItem = new ToolStripMenuItem(text, ImageRegistry.Get(typeof(Microflow)), delegate
			{
				DocumentUtil.Edit(microflow);
			});
			toolStripItem.Enabled = microflow != null;
			list.Add(toolStripItem);
			return list;
		}

		private void AddEntityItems(IDocumentObject documentObject, Pointer<Entity> entityPointer, List<ToolStripItem> result)
		{
			// The entity is read once, at menu build time, and is used for both labels and as the
			// preselected entity in the selection dialog.
			Entity entity = entityPointer.Get();
			ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem("Select entity...", ImageRegistry.Get(typeof(Entity)), delegate
			{
				SelectEntity(documentObject, entityPointer, entity);
			});
			result.Add(toolStripMenuItem);
			string text = "Go to entity";
			if (entity != null)
			{
				text = text + " (" + entity + ")";
			}
			ToolStripItem toolStripItem = new ToolStripMenuItem(text, ImageRegistry.Get(typeof(Entity)), delegate
			{
				GoToEntity(entity);
			});
			toolStripItem.Enabled = entity != null;
			result.Add(toolStripItem);
		}

		/// <summary>
		/// The selector is limited to this object's module and starts on the current entity; the
		/// pointer is written only when a value was chosen, so cancelling leaves the entity
		/// unchanged.
		/// </summary>
		private static void SelectEntity(IDocumentObject documentObject, Pointer<Entity> entityPointer, Entity entity)
		{
			Option<Entity> option = CommonSelectors.SelectEntity(documentObject.GetModule(), entity, true);
			if (option.HasValue)
			{
				entityPointer.Set(option.Value);
			}
		}

		private static void GoToEntity(Entity entity)
		{
			if (entity != null)
			{
				DocumentUtil.Edit(entity.GetDocument(), entity);
			}
		}

		/// <summary>
		/// The three resets run inside one UndoManager.Do, so they undo together; IfObjectNotFound
		/// keeps its value.
		/// </summary>
		public void Clear()
		{
			UndoManager.Do(this, "clear mapping information", delegate
			{
				EntityId = null;
				AssociationId = null;
				ObtainObjectsMicroflowCall = null;
			});
		}

		/// <summary>
		/// Nothing is checked unless the container is itself inside a MappingObjectElement, or when
		/// no entity is set. After that, an association must be among the allowed ones, a microflow
		/// is checked against the expected return type, and having neither is an error.
		/// </summary>
		public void Check(Problems problems)
		{
			if (!(base.Container.Container is MappingObjectElement))
			{
				return;
			}
			if (EntityId == null)
			{
				return;
			}
			if (AssociationId != null)
			{
				if (!GetAllowedAssociations().Contains(AssociationId.Resolve(this)))
				{
					problems.AddError("Invalid {0}.", Description.TypeAndName(AssociationId)).At(this);
				}
			}
			else if (ObtainObjectsMicroflowCall != null)
			{
				// The expected type follows the occurrence of the containing element: maxOccurs -1
				// or 3 asks for a list of the entity, maxOccurs 1 asks for a single object.
				DataType dataType = (base.Container.OccursMoreThanOnce ? DataType.List(EntityId, this) : DataType.Object(EntityId, this));
				ObtainObjectsMicroflowCall.Check(problems, dataType);
			}
			else
			{
				problems.AddError("No association or microflow selected for obtaining objects.").At(this);
			}
			// For example, MinOccurs 1, Nillable false and IfObjectNotFound Ignore give this
			// error; with MinOccurs 0 or Nillable true, Ignore is accepted.
			if (base.Container.MinOccurs > 0 && !base.Container.Nillable && IfObjectNotFound == IfObjectNotFound.Ignore)
			{
				problems.AddError("'If no objects are found' must be set to 'Error' when the object element is required.").At(this);
			}
		}

		public void CollectUsages(Usages usages)
		{
			usages.AddUsage(this, EntityId);
			usages.AddUsage(this, AssociationId);
			if (ObtainObjectsMicroflowCall != null)
			{
				ObtainObjectsMicroflowCall.CollectUsages(usages);
			}
		}

		/// <summary>
		/// Numbers each enclosing object element by its distance, with 1 for the nearest. Levels
		/// without an entity add nothing but still use up a number, so if the parent has no entity
		/// and the grandparent has entity C, the result is only (2, C).
		/// </summary>
		public List<ArgumentItem> GetAllowedArguments()
		{
			List<ArgumentItem> list = new List<ArgumentItem>();
			MappingObjectElement mappingObjectElement = base.Container.Container as MappingObjectElement;
			int num = 1;
			while (mappingObjectElement != null)
			{
				Entity entity = mappingObjectElement.EntitySource.Entity;
				if (entity != null)
				{
					list.Add(new ArgumentItem(num, DataType.Object(entity)));
				}
				mappingObjectElement = mappingObjectElement.Container as MappingObjectElement;
				num++;
			}
			return list;
		}

		/// <summary>
		/// Returns an empty list when this source or every enclosing object element has no entity.
		/// </summary>
		public List<AbstractAssociation> GetAllowedAssociations()
		{
			List<AbstractAssociation> list = new List<AbstractAssociation>();
			Entity entity = Entity;
			if (entity == null)
			{
				return list;
			}
			Entity entity2 = FindContainerEntity();
			if (entity2 == null)
			{
				return list;
			}
			foreach (AbstractAssociation abstractAssociation in entity.GetAssociations(true, AssociationDirection.Both, AssociationType.Undefined, false))
			{
				// The association's other side must be the container entity or one of its
				// generalizations. For an element that occurs at most once, aggregations are also
				// dropped, as are associations owned by this entity alone, so that Owner Both is
				// kept.
				if (entity2.IsSpecializationOf(abstractAssociation.OtherSide(entity)) && (base.Container.OccursMoreThanOnce || (abstractAssociation.Type != AssociationType.Aggregation && (abstractAssociation.Owner == AssociationOwner.Both || !entity.IsOwnerOf(abstractAssociation)))))
				{
					list.Add(abstractAssociation);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the entity of the nearest enclosing object element that has one, skipping levels
		/// without an entity, or null when none has one.
		/// </summary>
		private Entity FindContainerEntity()
		{
			Entity entity = null;
			for (MappingObjectElement mappingObjectElement = base.Container.Container as MappingObjectElement; entity == null && mappingObjectElement != null; mappingObjectElement = mappingObjectElement.Container as MappingObjectElement)
			{
				entity = mappingObjectElement.EntitySource.Entity;
			}
			return entity;
		}

		/// <summary>
		/// A choice alternative shows only the entity; the other three properties appear only for
		/// elements that are not choice alternatives.
		/// </summary>
		public void CollectProperties(PropertyCollection properties)
		{
			PropertyCollectionUtil.AddProperty(properties, "Object mapping", "Entity", () => EntityId);
			if (!base.Container.IsChoiceAlternative)
			{
				PropertyCollectionUtil.AddProperty(properties, "Object mapping", "Association to obtain objects", () => AssociationId);
				PropertyCollectionUtil.AddProperty(properties, "Object mapping", "Microflow to obtain objects", () => ObtainObjectsMicroflowCall);
				PropertyCollectionUtil.AddProperty(properties, "Object mapping", "If not found", () => IfObjectNotFound);
			}
		}
	}
}
