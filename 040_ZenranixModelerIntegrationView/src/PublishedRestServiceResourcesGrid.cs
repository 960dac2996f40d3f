/*
 * Shows the resources of a published REST service and extends the shared ResourcesGrid base with
 * this service's add, edit, delete and reorder logic. Each change to Resources runs through
 * UndoManager.Do on the service. Drops are handled per target. A microflow can be published onto a
 * resource row or onto the service. An entity or entity message definition generates CRUD
 * operations, but only when dropped outside any row. After every drop the service editor is
 * reopened with focus on the last resource.
 */
namespace Zenranix.Modeler.Integration.View
{
    using System.Collections.Generic;
    using System.Linq;
    using Eto.Forms;
    using Zenranix.Common.Util;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Controls;
    using Zenranix.Modeler.Controls.Grids;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Texts;
    using Zenranix.Modeler.Theming;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;

    public class PublishedRestServiceResourcesGrid : ResourcesGrid<PublishedRestServiceResource>
    {
        private readonly PublishedRestService publishedRestService;
        private readonly IApplicationRootUrlProvider applicationRootUrlProvider;
        private readonly IRestOperationParameterUpdater parameterUpdater;
        private readonly IDialogManager dialogManager;
        private readonly IStorageUI storageUI;

        public PublishedRestServiceResourcesGrid(
            PublishedRestService publishedRestService,
            IApplicationRootUrlProvider applicationRootUrlProvider,
            IRestOperationParameterUpdater parameterUpdater,
            IDialogManager dialogManager,
            IStorageUI storageUI)
        {
            this.publishedRestService = publishedRestService;
            this.applicationRootUrlProvider = applicationRootUrlProvider;
            this.parameterUpdater = parameterUpdater;
            this.dialogManager = dialogManager;
            this.storageUI = storageUI;
        }

        public override void Init(IEtoGridConfig<PublishedRestServiceResource> config)
        {
            // The base setup runs first, so the settings below extend or override what
            // ResourcesGrid configured.
            base.Init(config);

            var microflowWarningImage = EtoIcons.PagingNext;

            config.BackgroundImage = ImageConverter.ToEtoImage(Properties.Resources.DropItemTarget);
            config.DragDropOnItem += this.OnDrop;
            config.DragOverItem += SetEffectOnDragOverItem;
            config.AutoSelectFirstRow = false;

            config.AddIconColumn(_ => EtoIcons.RestResource);
            config.AddTextColumn(
                "Name",
                200,
                d => d.Name);
            config.AddTextColumn("Documentation", 200, d => d.Documentation);
            // The lambda ignores the row, so every resource shows the same icon in this column.
            config.AddIconColumn(_ => microflowWarningImage);
        }

        protected override void MoveUp(PublishedRestServiceResource obj)
        {
            UndoManager.Do(this.publishedRestService, "move resource up", () => ListUtil.MoveUp(this.publishedRestService.Resources, obj));
        }

        protected override void MoveDown(PublishedRestServiceResource obj)
        {
            UndoManager.Do(this.publishedRestService, "move resource down", () => ListUtil.MoveDown(this.publishedRestService.Resources, obj));
        }

        protected override PublishedRestServiceResource AddResource()
        {
            PublishedRestServiceResource res = null;

            UndoManager.Do(
                this.publishedRestService,
                "Add resource",
                () =>
                {
                    // The default name avoids a clash with existing names, compared without regard
                    // to case, with "resource" as the base.
                    res = new PublishedRestServiceResource(this.publishedRestService)
                    {
                        Name = StringUtil.GetUniqueNameIgnoreCase("resource", this.publishedRestService.Resources.Select(r => r.Name))
                    };
                    // A cancelled editor discards the new resource and returns null, so the grid
                    // adds nothing.
                    if (this.Edit(res))
                    {
                        this.publishedRestService.Resources.Add(res);
                    }
                    else
                    {
                        res = null;
                    }
                });

            return res;
        }

        protected override bool Edit(PublishedRestServiceResource publishedRestServiceResource)
        {
            // The editor transaction is opened on the service rather than on the resource,
            // matching the undo target used elsewhere in this grid.
            return Zenranix.Modeler.UIFramework.FormSpecUtil.ShowEtoDialogInTransaction(new PublishedRestServiceResourceEditor(publishedRestServiceResource), this.publishedRestService, "Edit resource");
        }

        protected override void Delete(PublishedRestServiceResource publishedRestServiceResource)
        {
            if (Dialogs.AskConfirmation("Are you sure you want to delete resource '" + publishedRestServiceResource.Name + "'?"))
            {
                UndoManager.Do(this.publishedRestService, "Delete resource", () => this.publishedRestService.Resources.Remove(publishedRestServiceResource));
            }
        }

        /// <summary>
        /// resource is null when the drop lands outside any row. The payload is read once, and each
        /// supported type is tested independently below.
        /// </summary>
        private void OnDrop(PublishedRestServiceResource resource, Eto.Forms.DragEventArgs args)
        {
            var dropObject = DragDropUtil.GetModelerData(args.Data);

            var microflow = dropObject as Microflow;
            if (microflow != null)
            {
                var wizard = new RestOperationWizard(this.applicationRootUrlProvider, this.parameterUpdater, this.dialogManager);
                this.HandleMicroflowDropped(resource, wizard, microflow);
            }

            if (resource == null)
            {
                // entity message definition dropped on rest services
                var microflowService = dropObject as EntityMessageDefinition;
                if (microflowService != null)
                {
                    var createWizard = new GenerateCrudOperationsWizard(this.storageUI);
                    createWizard.Generate(this.publishedRestService, microflowService);
                }
            }

            if (resource == null)
            {
                // entity dropped on rest services
                var entity = dropObject as Zenranix.Modeler.DomainModels.Entity;
                if (entity != null)
                {
                    var createWizard = new GenerateCrudOperationsWizard(this.storageUI);
                    createWizard.Generate(entity, this.publishedRestService, null);
                }
            }

            // This runs even when nothing was created. For example, with three resources it
            // focuses index 2, and with an empty list it does nothing.
            this.SelectLastResource();
        }

        private void SelectLastResource()
        {
            if (this.publishedRestService.Resources.Any())
            {
                DocumentUtil.Edit(this.publishedRestService, new FocusInfo(this.publishedRestService.Resources.Count - 1, true), false);
            }
        }

        private void HandleMicroflowDropped(PublishedRestServiceResource resource, RestOperationWizard wizard, Microflow microflow)
        {
            if (microflow == null)
            {
                return;
            }

            if (!RestOperationWizard.ConfirmPublish(microflow))
            {
                return;
            }

            // With no row under the cursor the microflow is published to the whole service, and
            // otherwise to the resource it was dropped on.
            if (resource == null)
            {
                wizard.Publish(this.publishedRestService, microflow);
            }
            else
            {
                wizard.Publish(resource, microflow);
            }
        }

        private static void SetEffectOnDragOverItem(PublishedRestServiceResource publishedRestServiceResource, Eto.Forms.DragEventArgs args)
        {
            var dropObject = DragDropUtil.GetModelerData(args.Data);
            // This check matches OnDrop. A microflow is accepted anywhere, while entities and
            // entity message definitions are accepted only over empty grid space.
            bool isSupportedDropType = dropObject is Microflow || (publishedRestServiceResource == null && (dropObject is Entity || dropObject is EntityMessageDefinition));
            args.Effects = isSupportedDropType ? DragEffects.Move : DragEffects.None;
        }
    }
}
