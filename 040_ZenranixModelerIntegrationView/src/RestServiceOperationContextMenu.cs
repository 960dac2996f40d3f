/*
 * Supplies the REST-specific hooks for the shared microflow context menu. It finds the published
 * REST operations that call a microflow, describes and opens them, and starts the REST operation
 * wizard to publish a new one.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
	internal class RestServiceOperationContextMenu : ServiceOperationMicroflowContextMenu<PublishedRestServiceOperation>
	{
		protected override string Category => "rest services";

		protected override string OperationTypeDescription => "REST service operation";

		protected override string GetServiceName(PublishedRestServiceOperation operation)
		{
			return operation.Container.Container.ToString();
		}

		protected override string GetDescription(PublishedRestServiceOperation operation)
		{
			return operation.LocationDescription;
		}

		protected override void Edit(PublishedRestServiceOperation operation)
		{
			// Opens the operation's container's container, with focus on the operation itself.
			operation.Container.Container.Edit(new FocusInfo(operation));
		}

		protected override IEnumerable<PublishedRestServiceOperation> FindOperations(IMicroflow microflow)
		{
			// Scans each module's top-level documents (recursive is false) for published REST
			// services. It collects every operation of every resource whose microflow is this one,
			// and ToList evaluates the query once.
			return (from module in microflow.GetProject().GetModules(ModuleCategory.All)
					from service in module.GetDocuments(recursive: false).OfType<PublishedRestService>()
					from resource in service.Resources
					from operation in resource.Operations
					where operation.Microflow == microflow
					select operation).ToList();
		}

		protected override void Publish(IMicroflow microflow)
		{
			// The wizard's three dependencies are resolved from the service locator on each
			// publish.
			IApplicationRootUrlProvider service = DIContainer.ServiceLocator.Resolve<IApplicationRootUrlProvider>();
			IRestOperationParameterUpdater service2 = DIContainer.ServiceLocator.Resolve<IRestOperationParameterUpdater>();
			IDialogManager service3 = DIContainer.ServiceLocator.Resolve<IDialogManager>();
			RestOperationWizard restOperationWizard = new RestOperationWizard(service, service2, service3);
			restOperationWizard.Publish(microflow);
		}
	}
}
