/*
 * Adds integration entries to a microflow's context menu: for both app services and web services,
 * it registers a publish action and a "Go to" submenu. FindPublishedOperations is the shared
 * lookup. It scans every versioned service of every document of the given service type in user
 * modules for operations bound to the microflow. The submenu is filled once, when the tasks are
 * registered. The publish action repeats the lookup when it runs, asks for confirmation if the
 * microflow is already published, then lets the user pick a service document and opens it focused
 * on the microflow.
 */
namespace Zenranix.Modeler.Integration
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Common.Tasks;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Integration.WebServices;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Utility;
	
	internal static class IntegrationMicroflowContextMenu
	{
		private const string APP_SERVICE_CATEGORY = "app services";
		private const string WEB_SERVICE_CATEGORY = "web services";

		public static void RegisterTasks(TaskRegistry registry, Microflow microflow)
		{
			registry.RegisterCategory(APP_SERVICE_CATEGORY, 4);
			// The lambda defers the lookup and the dialogs until the user actually chooses the
			// action.
			registry.RegisterAction("Publish as App service action...", () => PublishServiceOperation<PublishedAppService>(microflow, "App service action"), APP_SERVICE_CATEGORY, null, appServiceIcon, Keys.None, false);
			RegisterGotoTasks<PublishedAppService>(registry, microflow, APP_SERVICE_CATEGORY, "App service action", appServiceVersionIcon);

			registry.RegisterCategory(WEB_SERVICE_CATEGORY, 4);
			registry.RegisterAction("Publish as Web service operation...", () => PublishServiceOperation<PublishedWebService>(microflow, "Web service operation"), WEB_SERVICE_CATEGORY, null, webServiceIcon, Keys.None, false);
			// Web service entries use the same icon for the publish action and the submenu items,
			// while app service items get a separate version icon.
			RegisterGotoTasks<PublishedWebService>(registry, microflow, WEB_SERVICE_CATEGORY, "Web service operation", webServiceIcon);
		}

		private static readonly Image appServiceIcon = Zenranix.Modeler.Theming.Icons.BoxPlus;
		private static readonly Image appServiceVersionIcon = Zenranix.Modeler.Theming.Icons.BoxLabel;

		private static readonly Image webServiceIcon = Zenranix.Modeler.Theming.Icons.PublishedWebService;

		private static void RegisterGotoTasks<T>(TaskRegistry registry, Microflow microflow, string categoryName, string operationName, Image icon) where T : PublishedServiceBase
		{
			// True for PublishedAppService and any type derived from it; only then does each menu
			// label include the version number.
			var hasVersions = typeof (PublishedAppService).IsAssignableFrom(typeof (T));

			var operations = FindPublishedOperations<T>(microflow).ToList();
			// The submenu is registered even when no operation uses the microflow, so it can be
			// empty.
			var menu = registry.RegisterMenu(categoryName, String.Format("Go to {0}", operationName), null);
			foreach (var operation in operations)
			{
				// Copied to a local so each menu lambda captures its own operation rather than the
				// shared loop variable.
				var publishedOperation = operation;

				// The operation's container is the versioned service that carries the version; its
				// container in turn is the service document whose name is shown.
				var publishedService = publishedOperation.Container.Container;
				string publishedName;
				if (hasVersions)
				{
					// For example, operation GetOrders in version 2 of OrderService gives the
					// label 'GetOrders' (version 2 of 'OrderService').
					publishedName = string.Format("'{0}' (version {1} of '{2}')", publishedOperation.Name, publishedOperation.Container.Version, publishedService.Name);
				}
				else
				{
					publishedName = string.Format("'{0}' ('{1}')", publishedOperation.Name, publishedService.Name);
				}
				Result<Action> result = Result.Success<Action>(() => DocumentUtil.Edit(publishedOperation.GetDocument(), new Zenranix.Modeler.Common.FocusInfo(publishedOperation), false));
				menu.RegisterAction(publishedName, result, "", icon, Keys.None, false);
			}
		}

		private static IEnumerable<PublishedOperation> FindPublishedOperations<T>(Microflow microflow) where T : PublishedServiceBase
		{
			return from module in microflow.GetProject().GetModules(ModuleCategory.User)
					from providedService in module.GetDocuments<T>()
					from versions in providedService.GetAllStorageObjects<VersionedService>()
					from publishedOperation in versions.Operations
					where publishedOperation.Microflow == microflow
					select publishedOperation;
		}

		private static void PublishServiceOperation<T>(Microflow microflow, string operationName) where T: PublishedServiceBase
		{
			// Any stops at the first match, so the query is only evaluated far enough to decide
			// whether to ask.
			var publishedOperations = FindPublishedOperations<T>(microflow);
			if (publishedOperations.Any())
			{
				var question = string.Format("{0} is already published as an {1}. Do you wish to publish it as a different {1} as well?", microflow.TypeAndName(), operationName);
				if (!Dialogs.AskQuestion(question))
				{
					return;
				}
			}

			var chosenPublishedApp = CommonSelectors.SelectDocument<T>(microflow, null, false);
			// Without a value, nothing is opened and the method ends quietly.
			if (chosenPublishedApp.HasValue)
			{
				DocumentUtil.Edit(chosenPublishedApp.Value, new Zenranix.Modeler.Common.FocusInfo(microflow), false);
			}
		}
	}
}
