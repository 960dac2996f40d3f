/*
 * Plugin whose Init registers integration tasks with the global registry: microflow context-menu
 * tasks, plus two entity actions. The REST action runs a CRUD-operations wizard. The OData action
 * picks a published OData service, adds a resource for the entity inside an update, opens the
 * service focused on it, and optionally publishes chosen other sides as a second undo step.
 */
namespace Zenranix.Modeler.Integration.View
{
	using System.Linq;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Common.Tasks;
	using Zenranix.Modeler.Core.View.DomainModels;
	using Zenranix.Modeler.DomainModels;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Operations;
	using Zenranix.Modeler.Plugins;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Undo;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Progress;

	[Service]
	public class IntegrationWizardPlugin : PluginBase<IntegrationWizardPlugin>
	{
		private readonly IUpdaterFactory updaterFactory;
		private readonly IDialogs dialogs;
		private readonly IStorageUI storageUI;
		private readonly GlobalTaskRegistry globalTaskRegistry;

		public IntegrationWizardPlugin(IUpdaterFactory updaterFactory, IDialogs dialogs, IStorageUI storageUI, GlobalTaskRegistry globalTaskRegistry)
		{
			this.updaterFactory = updaterFactory;
			this.dialogs = dialogs;
			this.storageUI = storageUI;
			this.globalTaskRegistry = globalTaskRegistry;
		}

		public override void Init()
		{
			this.globalTaskRegistry.RegisterType<Microflow>((microflow, registry) => IntegrationMicroflowContextMenu.RegisterTasks(registry, microflow));

			this.globalTaskRegistry.RegisterType<EntityView>((entityView, registry) =>
				registry.RegisterAction("Expose as REST resource...", () => this.ExposeRestResource(entityView.Element)));

			this.globalTaskRegistry.RegisterType<EntityView>((entityView, registry) =>
				registry.RegisterAction("Expose as OData resource...", () => this.ExposeODataResource(entityView.Element)));
		}

		private void ExposeRestResource(IEntity entity) => new GenerateCrudOperationsWizard(this.storageUI).Generate(entity);

		private void ExposeODataResource(IEntity entity)
		{
			// The entity's container's container is used as the module.
			var module = entity.Container.Container;
			// The first published OData service in that module is the preselected choice.
			var publishedODataService = CommonSelectors.SelectDocument<PublishedODataService>(module.Container, module.GetDocuments(true, false).OfType<PublishedODataService>().FirstOrDefault());
			// With no service selected, the method returns before anything is changed.
			if (!publishedODataService.HasValue)
			{
				return;
			}

			// Declared outside the lambda so the resource created inside the update can be focused
			// and extended afterwards.
			PublishedODataResource oDataResource = null;
			this.updaterFactory.Create(entity.GetProject()).UpdateDocument(publishedODataService.Value, "add resource", () =>
			{
				oDataResource = new PublishedODataResource(publishedODataService.Value, entity.Identifier, entity.Name);
				publishedODataService.Value.Resources.Add(oDataResource);
			});

			DocumentUtil.Edit(publishedODataService.Value, new FocusInfo(oDataResource));
			var otherSidesToAdd = PublishedODataOtherSidesController.AskToSelectOtherSides(oDataResource, this.dialogs);
			if (otherSidesToAdd.Any())
			{
				// Adding other sides is a separate undo step.
				UndoManager.Do(publishedODataService.Value, "publish other sides", () =>
				{
					foreach (var otherSide in otherSidesToAdd)
					{
						oDataResource.AddDataAssociationOnOtherSide(otherSide);
					}
				});
			}
		}
	}
}
