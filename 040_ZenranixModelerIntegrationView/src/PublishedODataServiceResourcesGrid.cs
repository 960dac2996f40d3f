/*
 * Lists a published OData service's resources in a grid and turns reorder, add, edit and delete
 * actions into undoable changes on that service. Adding starts from the injectable entity
 * selector. When the service uses generalization, it can also add the entity's unpublished
 * ancestors after asking the user. Every add ends by asking which associations should be published
 * on their other side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataServiceResourcesGrid : ResourcesGrid<PublishedODataResource>
    {
        /// <summary>
        /// Owns the Resources list that each action changes, and is the scope passed to every undo
        /// call.
        /// </summary>
        private readonly PublishedODataService service;
        private readonly IDialogs dialogs;

        /// <summary>
        /// Provide function that allows user to select an persistable entity.
        /// This can be an action that will show entity selection dialog.
        /// </summary>
        public Func<IDocumentObject, SelectorResult<IEntity>> SelectPersistableEntity { private get; set; } = obj => Selectors.SelectPersistableEntity(obj, obj.GetModule());

        public PublishedODataServiceResourcesGrid(PublishedODataService service, IDialogs dialogs)
        {
            this.service = service;
            this.dialogs = dialogs;
        }

        public override void Init(IEtoGridConfig<PublishedODataResource> config)
        {
            base.Init(config);
            config.AddIconColumn(_ => EtoIcons.Entity);
            config.AddTextColumn("Exposed name", 150, d => d.ExposedName);
            config.AddTextColumn("Exposed set name", 150, d => d.Path);
            // The null-conditional leaves the cell empty for a resource that has no entity.
            config.AddTextColumn("Entity", 180, d => d.Entity?.FullName);
        }

        protected override void MoveUp(PublishedODataResource obj)
        {
            // The move is recorded as a named undo step, so it can be reverted like any other
            // edit.
            UndoManager.Do(service, "move resource up", () => service.Resources.MoveUp(obj));
        }

        protected override void MoveDown(PublishedODataResource obj)
        {
            UndoManager.Do(service, "move resource down", () => service.Resources.MoveDown(obj));
        }

        protected override PublishedODataResource AddResource()
        {
            SelectorResult<IEntity> selectorResult = SelectPersistableEntity(service);
            // If the selector returns no value, nothing is created or recorded.
            if (!selectorResult.HasValue)
            {
                return null;
            }
            if (!service.UseGeneralization)
            {
                return AddEntity(selectorResult.Value);
            }

            return AddEntityWithGeneralizations(selectorResult.Value);
        }

        private PublishedODataResource AddEntity(IEntity sourceEntity)
        {
            PublishedODataResource resource = null;
            // The resource is built through JustDo, apart from the named "Add resource" step. The
            // lambda assigns the local so the next step adds that same instance.
            UndoManager.JustDo(service, () => resource = new PublishedODataResource(service, sourceEntity.Identifier, sourceEntity.Name));
            UndoManager.Do(service, "Add resource", () => service.Resources.Add(resource));
            // The other-sides prompt runs only after the resource is in the service's list.
            AddOtherSides(resource);
            return resource;
        }

        private void AddOtherSides(params PublishedODataResource[] resources)
        {
            List<DataAssociation> otherSidesToAdd = PublishedODataOtherSidesController.AskToSelectOtherSides(resources, dialogs);
            // With no associations chosen, no "publish other sides" undo step is recorded.
            if (!otherSidesToAdd.Any()) return;

            UndoManager.Do(service, "publish other sides", () =>
            {
                foreach (var dataAssociation in otherSidesToAdd)
                {
                    // Each association's container is cast to the resource that should receive the
                    // member for the other side.
                    PublishedODataMemberFactory.AddDataAssociationOnOtherSide(
                        (PublishedODataResource) dataAssociation.Container.GetUntypedContainer(), dataAssociation);
                }
            });
        }

        /// <summary>
        /// Adds all resources of the hierarchy
        /// </summary>
        private PublishedODataResource AddEntityWithGeneralizations(IEntity sourceEntity)
        {
            // The list holds the selected entity first, then its unpublished ancestors from
            // nearest to farthest. For example, if C extends B, B extends A and only B is
            // published, the result is [C, A].
            var entities = GetUnpublishedGeneralizations(sourceEntity).Prepend(sourceEntity).ToList();
            // The question appears only when at least one ancestor would be added. Declining
            // reduces the list to the selected entity alone.
            if (entities.Count > 1 && !dialogs.AskInfo(GenerateAddGeneralizationsQuestion(entities)))
            {
                entities = new List<IEntity> { sourceEntity };
            }
            PublishedODataResource[] resourcesToAdd = null;
            UndoManager.JustDo(service, () => resourcesToAdd = entities.Select(entity => new PublishedODataResource(service, entity.Identifier, entity.Name)).ToArray());
            UndoManager.Do(service, "Add resources", () => service.Resources.AddRange(resourcesToAdd));
            AddOtherSides(resourcesToAdd);
            // Returns the last resource in the list whose entity identifier matches the selected
            // entity.
            return service.Resources.Last(e => e.Entity != null && e.Entity.Identifier.Equals(sourceEntity.Identifier));
        }

        private string GenerateAddGeneralizationsQuestion(IEnumerable<IEntity> entities)
        {
            var message = new StringBuilder("The selected entity has generalization. Do you want add to the following generalization(s) to the resource list?").AppendLine().AppendLine();
            // Skips index 0 because that entry is the selected entity, not one of its
            // generalizations.
            foreach (var entity in entities.Skip(1))
            {
                message.Append("• ").AppendLine(entity.FullName);
            }
            return message.ToString();
        }

        private IEnumerable<IEntity> GetUnpublishedGeneralizations(IEntity sourceEntity)
        {
            if (!sourceEntity.HasGeneralization)
            {
                return Enumerable.Empty<IEntity>();
            }

            var unpublishedGeneralizations = GetUnpublishedGeneralizations(sourceEntity.Generalization);
            var parentAlreadyPublished = service.Resources.Any(resource => resource.Entity != null && resource.Entity.Identifier.Equals(sourceEntity.Generalization.Identifier));
            // The walk always recurses to the top of the hierarchy. A published parent is left
            // out, but its own unpublished ancestors are still returned.
            return !parentAlreadyPublished ? unpublishedGeneralizations.Prepend(sourceEntity.Generalization) : unpublishedGeneralizations;
        }

        protected override bool Edit(PublishedODataResource obj)
        {
            // The form runs inside a transaction labelled "edit resource", and its result is
            // returned.
            return new ODataResourceForm(obj).ShowEtoDialogInTransaction(obj, "edit resource");
        }

        protected override void Delete(PublishedODataResource obj)
        {
            // The resource is removed only after the user confirms. Declining leaves the list
            // unchanged.
            if (Dialogs.AskQuestion("Are you sure you want to delete resource '" + obj.ExposedName + "'?"))
            {
                UndoManager.Do(service, "Delete resource", () => service.Resources.Remove(obj));
            }
        }
    }
}
