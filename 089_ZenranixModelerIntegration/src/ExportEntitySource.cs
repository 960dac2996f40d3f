/*
 * Records where one export mapping element gets its domain objects: an entity, and either an
 * association from an ancestor's entity or a microflow call, plus what to do when nothing is
 * found. Each value sits in an UndoAware field, and most setters go through UndoManager so edits
 * can be undone. Check validates these choices against the element's container, using
 * GetAllowedAssociations. GetAllowedAssociations and GetAllowedArguments both walk up the chain of
 * enclosing ExportMappingObjectElement instances to find ancestor entities. GetContextMenuItems
 * and CollectProperties expose the same data to the modeler UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Property;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ExportMappings", "EntitySource")]
    public class ExportEntitySource : DocumentObject<IExportMappingElementContainerElement>, IHasUsages
    {
        readonly UndoAware<AssociationIdentifier> _associationId;
        readonly UndoAware<EntityIdentifier> _entityId;
        readonly UndoAware<ExportMicroflowCall> _obtainObjectsMicroflowCall;
        readonly UndoAware<ExportIfObjectNotFound> ifObjectNotFound;

        /// <summary>
        /// Used when the object is created without explicit values: everything is null and the
        /// not-found behaviour starts as Ignore.
        /// </summary>
        [UsedImplicitly]
        public ExportEntitySource(IExportMappingElementContainerElement container) : this(container, null, null, null, ExportIfObjectNotFound.Ignore)
        {}

        public ExportEntitySource(IExportMappingElementContainerElement container, EntityIdentifier entityId, AssociationIdentifier associationId, ExportMicroflowCall obtainObjectsMicroflow, ExportIfObjectNotFound exportIfObjectNotFound) : base(container)
        {
            _entityId = new UndoAware<EntityIdentifier>(this, entityId);
            _associationId = new UndoAware<AssociationIdentifier>(this, associationId);
            _obtainObjectsMicroflowCall = new UndoAware<ExportMicroflowCall>(this, obtainObjectsMicroflow);
            if (obtainObjectsMicroflow != null)
            {
                // The microflow call is re-parented to this source so that it belongs to this
                // object in the document tree.
                obtainObjectsMicroflow.Container = this;
            }
            ifObjectNotFound = new UndoAware<ExportIfObjectNotFound>(this, exportIfObjectNotFound);
        }

        public IEntity Entity
        {
            // Resolves the stored identifier against this object, so the result follows whatever
            // entity the identifier currently names.
            get { return EntityId.ApplyResolve(this); }

            set
            {
                // Stores only the identifier, with null passed to Apply as the fallback, and goes
                // through the undo-aware EntityId setter.
                EntityId = value.Apply(v => v.Identifier, null);
            }
        }
            
        [ModelProperty("Entity", RetentionType.Immutable)]
        [DisplayName("Entity")]
        [Category("Object mapping")]
        public EntityIdentifier EntityId {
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
            
        public IAssociation Association
        {
            get { return AssociationId.ApplyResolve(this); }

            set
            {
                // Like Entity, this keeps only the identifier and routes the change through the
                // undoable AssociationId setter.
                AssociationId = value.Apply(v => v.Identifier, null);
            }
        }

        [Category("Object mapping")]
        [DisplayName("Association to obtain objects")]
        [ModelProperty("Association", RetentionType.Immutable)]
        public AssociationIdentifier AssociationId {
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

        [Category("Object mapping")]
        [ModelProperty("ObtainObjectsMicroflowCall", RetentionType.Immutable)]
        [DisplayName("Microflow to obtain objects")]
        public ExportMicroflowCall ObtainObjectsMicroflowCall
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

        [DisplayName("If not found")]
        [Category("Object mapping")]
        [DefaultValue(ExportIfObjectNotFound.Error)]
        [ModelProperty("IfObjectNotFound", RetentionType.Immutable)]
        public ExportIfObjectNotFound ExportIfObjectNotFound
        {
            get { return ifObjectNotFound.Value; }

            internal set
            {
                UndoManager.PropDo(this, "if not found", delegate { ifObjectNotFound.Value = value; });
            }
        }

        public List<ToolStripItem> GetContextMenuItems()
        {
            var result = new List<ToolStripItem>();

            // The pointer lets the menu read the entity and write a new selection back through the
            // Entity property, so a selection made from the menu is undoable.
            AddEntityItems(this, PointerUtil.New(() => Entity, v => Entity = v), result);

            result.Add(new ToolStripSeparator());
            var menuName = "Go to microflow";
            // The microflow is read once here, so the menu label, the enabled state and the click
            // handler all use the same value.
            var microflow = ObtainObjectsMicroflowCall == null ? null : ObtainObjectsMicroflowCall.Microflow;
            if (microflow != null)
            {
                menuName += " (" + microflow + ")";
            }
            ToolStripItem menuItem = new ToolStripMenuItem(menuName, ImageRegistry.Get(typeof (Microflow)), (sender, args) => DocumentUtil.Edit(microflow, null))
                                         {Enabled = microflow != null};
            result.Add(menuItem);

            return result;
        }

        void AddEntityItems(IDocumentObject documentObject, Pointer<IEntity> entityPointer, List<ToolStripItem> result)
        {
            // The entity is captured when the menu is built, so both items describe the entity
            // that was mapped when the menu opened.
            var entity = entityPointer.Get();
            var selectMenuItem = new ToolStripMenuItem("Select entity...", ImageRegistry.Get(typeof (IEntity)), (s, e) => SelectEntity(documentObject, entityPointer, entity));
            result.Add(selectMenuItem);

            var gotoMenuName = "Go to entity";
            if (entity != null)
            {
                gotoMenuName += " (" + entity + ")";
            }
            ToolStripItem gotoEntityMenuItem = new ToolStripMenuItem(gotoMenuName, ImageRegistry.Get(typeof (IEntity)),
                                                                     (s, e) => GoToEntity(entity))
                                                   {Enabled = entity != null};
            result.Add(gotoEntityMenuItem);
        }

        static void SelectEntity(IDocumentObject documentObject, Pointer<IEntity> entityPointer, IEntity entity)
        {
            // The current entity is passed in as the starting selection, and the selector is
            // scoped to this object's module. If the user cancels, nothing is written.
            var selectEntity = CommonSelectors.SelectEntity(documentObject.GetModule(), entity);
            if (selectEntity.HasValue)
            {
                entityPointer.Set(selectEntity.Value);
            }
        }

        static void GoToEntity(IEntity entity)
        {
            if (entity != null)
            {
                entity.GetDocument().Edit(entity);
            }
        }

        public void Clear()
        {
            // All three resets are grouped into one undo step, so a single undo restores them
            // together. ExportIfObjectNotFound keeps its value.
            UndoManager.Do(this, "clear mapping information", delegate
            {
                EntityId = null;
                AssociationId = null;
                ObtainObjectsMicroflowCall = null;
            });
        }

        public void Check(Problems problems)
        {
            // Checks run only when this source's container sits directly inside an
            // ExportMappingObjectElement; otherwise the method returns without reporting anything.
            var mappingParent = Container.Container as ExportMappingObjectElement;
            if (mappingParent == null)
            {
                return;
            }

            if (EntityId == null)
            {
                return;
            }

            // An association takes precedence: when one is set, the microflow is not checked, even
            // if it is also present.
            if (AssociationId != null)
            {
                if (!GetAllowedAssociations().Contains(AssociationId.Resolve(this)))
                {
                    problems.AddError("Invalid {0}.", Description.TypeAndName(AssociationId)).At(this);
                }
            }
            else if (ObtainObjectsMicroflowCall != null)
            {
                // The microflow must return a list when the container repeats (IsMany) and a
                // single object otherwise, in both cases typed by the mapped entity.
                var microflowReturnType = Container.IsMany ? DataType.List(EntityId, this) : DataType.Object(EntityId, this);
                ObtainObjectsMicroflowCall.Check(problems, microflowReturnType);
            }
            else
            {
                problems.AddError("No association or microflow selected for obtaining objects.").At(this);
            }

            // A required element (MinOccurs above 0 and not nillable) cannot silently skip missing
            // objects. For example, MinOccurs 1 with Nillable false and Ignore reports an error.
            if (Container.MinOccurs > 0 && !Container.Nillable && ExportIfObjectNotFound == ExportIfObjectNotFound.Ignore)
            {
                problems.AddError("'If no objects are found' must be set to 'Error' when the object element is required.").At(this);
            }
        }

        void IHasUsages.CollectUsages(AddUsageCallback usages)
        {
            // Both identifiers are reported even when they are null.
            usages(this, EntityId);
            usages(this, AssociationId);
        }

        public List<ExportArgumentItem> GetAllowedArguments()
        {
            var arguments = new List<ExportArgumentItem>();
            var parent = Container.Container as ExportMappingObjectElement;
            // The argument number is the ancestor's depth: it goes up on every step, even when
            // that ancestor has no entity. For example, if the parent maps A, the grandparent maps
            // nothing and the great-grandparent maps B, the result is (1, A) and (3, B).
            var argNr = 1;
            while (parent != null)
            {
                var entity = parent.ExportEntitySource.Entity;
                if (entity != null)
                {
                    arguments.Add(new ExportArgumentItem(argNr, DataType.Object(entity)));
                }

                parent = parent.Container as ExportMappingObjectElement;
                argNr++;
            }

            return arguments;
        }

        public List<IAssociation> GetAllowedAssociations()
        {
            var result = new List<IAssociation>();
            var entity = Entity;
            if (entity == null)
            {
                return result;
            }

            // Without an ancestor entity there is nothing to navigate from, so the result is an
            // empty list.
            var containerEntity = FindContainerEntity();
            if (containerEntity == null)
            {
                return result;
            }

            var associations = entity.GetAssociations(true, AssociationDirection.Parent, AssociationType.ReferenceModified);
            foreach (var association in associations)
            {
                // The association's other end must be the ancestor's entity or a generalization of
                // it, so that the association can be followed from the ancestor's object.
                if (containerEntity.IsSpecializationOf(association.OtherSide(entity)))
                {
                    // && binds tighter than ||. A repeating container accepts any such
                    // association; a single one needs a non-Reference type that is owned by both
                    // sides or not owned by this entity.
                    if (Container.IsMany || association.Type != AssociationType.Reference && (association.Owner == AssociationOwner.Both || !entity.IsOwnerOf(association)))
                    {
                        result.Add(association);
                    }
                }
            }

            return result;
        }

        IEntity FindContainerEntity()
        {
            IEntity result = null;
            // Walks up the ancestor object elements and stops at the first one that maps an
            // entity. The loop also stops when that entity is found on the last ancestor, because
            // the condition requires result to still be null.
            for (var mappingParent = Container.Container as ExportMappingObjectElement; result == null && mappingParent != null; result = mappingParent.ExportEntitySource.Entity, mappingParent = mappingParent.Container as ExportMappingObjectElement)
            {
                // see condition
            }
            return result;
        }

        public void CollectProperties(PropertyCollection properties)
        {
            properties.AddProperty("Object mapping", "Entity", () => EntityId );

            // Choice alternatives show only their entity; the way objects are obtained and the
            // not-found behaviour are edited elsewhere.
            if (!Container.IsChoiceAlternative)
            {
                properties.AddProperty("Object mapping", "Association to obtain objects", () => AssociationId );
                properties.AddProperty("Object mapping", "Microflow to obtain objects", () => ObtainObjectsMicroflowCall);
                properties.AddProperty("Object mapping", "If not found", () => ExportIfObjectNotFound);
            }
        }
    }
}
