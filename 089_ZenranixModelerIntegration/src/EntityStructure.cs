/*
 * A model document that stores a persistent list of elements, whose first entry is the root entity
 * element built from a chosen entity. RefreshElements rebuilds that list from an entity. Check
 * reports an error when there is no root, or when validating the root produces messages. In the
 * second case it also offers an undoable action that rebuilds the elements from the root's current
 * entity and then tells the project that its structure changed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Expressions;
using System;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("EntityStructures", "EntityStructure")]
    public sealed class EntityStructure : MxSchema
    {
        /// <summary>
        /// Undo-aware, so adding and clearing elements take part in the document's undo history.
        /// </summary>
        private readonly UndoAwareList<Element> elements;

        private const string RESOLVE_MESSAGE = "Resolve by refreshing the entity structure";

        [Browsable(false)]
        public EntityStructureIdentifier Identifier
        {
            get
            {
                return new EntityStructureIdentifier(this.GetModule().Identifier, this.Name);
            }
        }

        public EntityElement RootElement
        {
            // Returns null when the list is empty. Otherwise the first element is treated as the
            // root entity element.
            get { return (EntityElement)this.Elements.FirstOrDefault();}
        }

        public EntityStructure(IFolder container, string name)
            : base(container, name)
        {
            elements = new UndoAwareList<Element>(this);
        }

        public void RefreshElements()
        {
            // Rebuilds from the entity of the current root, so the structure is regenerated
            // against that entity's present shape. With no root, the entity is null and the list
            // is only emptied.
            this.RefreshElements(this.RootElement?.Entity);
        }

        public void RefreshElements(IEntity entity)
        {
            // The list is cleared first, so a null entity leaves the structure empty, and Check
            // then reports that no entity is selected.
            this.Elements.Clear();
            if (entity != null)
            {
                var entityElement = EntityElementFactory.Create(this, entity);
                this.Elements.Add(entityElement);
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            if (this.RootElement == null)
            {
                problems.LegacyAddError("No entity selected.").At(this);
                return;
            }

            var errors = new List<string>();
            // IsValid appends one message per inconsistency it finds, so an empty list means the
            // structure still matches the domain model.
            this.RootElement.IsValid(errors);
            if (errors.Any())
            {
                var message = "Your domain model has changed and is no longer consistent with the entity structure. " +
                    $"Please right-click this error and select '{RESOLVE_MESSAGE}'. " +
                    "Details: - " + string.Join(" - ", errors.ToArray());

                // The refresh runs inside UndoManager.Do under the same label as the menu entry,
                // so it can be undone as one step. The project is told only after the elements are
                // rebuilt.
                Result<Action> resolveAction = Result.Success<Action>(() =>
                {
                    UndoManager.Do(this, RESOLVE_MESSAGE, RefreshElements);
                    GetProject().RaiseStructureChanged();
                });

                problems.LegacyAddError(message).At(this).AddTasks(
                    t => t.RegisterAction(RESOLVE_MESSAGE, resolveAction, "", null, Keys.None, false)
                    );
            }
        }

        /// <summary>
        /// Stored persistently with the document, which is how RootElement survives a save and
        /// reload.
        /// </summary>
        [ModelProperty("Elements", RetentionType.Persistent)]
        public IList<Element> Elements
        {
            get { return elements; }
        }

        /// <summary>
        /// Delegates to the main constructor with an empty name.
        /// </summary>
        [UsedImplicitly]
        private EntityStructure(IFolder container)
            : this(container, "")
        {
        }

        public override string GetHelpPageName()
        {
            return "entity-structures";
        }
    }
}
