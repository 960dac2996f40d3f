/*
 * Static view entry points that read named parameters from a ViewParameters bag and return
 * editors, property descriptors, explorer nodes or dialog results for published and consumed app
 * services. Each method reads its inputs by key and resolves shared services from the DI container
 * where needed. Each returns a plain object, so callers must cast the result to the type they
 * expect.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
	public static class AppServiceViews
	{
		public static object ShowPublishedAppServiceEditor(ViewParameters viewParameters)
		{
			var publishedAppService = viewParameters.GetParameter<PublishedAppService>("PublishedAppService");
			return new PublishedAppServiceEditor(publishedAppService);
		}

		public static object GetPublishedAppServiceCustomProperties(ViewParameters viewParameters)
		{
			var publishedAppService = viewParameters.GetParameter<PublishedAppService>("PublishedAppService");
			// Wraps the grid spec in a custom type descriptor bound to the same service, so the
			// properties control describes that object.
			return PropertiesControl.GetCustomTypeDescriptor(new PublishedAppServiceGridSpec(publishedAppService), publishedAppService);
		}

		/// <summary>
		/// Returns null when the dialog is not confirmed. Otherwise it returns a tuple of the
		/// chosen source and the one value that source uses: the app id, the file path or the URL.
		/// </summary>
		public static object ShowCreateConsumedAppServiceForm(ViewParameters viewParameters)
		{
			var dialog = DIContainer.ServiceLocator.Resolve<ISelectAppServiceFormFactory>().Create();
			if (!DialogUtils.ShowDialog(dialog))
			{
				return null;
			}
			if (dialog.AppServiceSource == AppServiceSource.AppStore)
			{
				return Tuple.Create(dialog.AppServiceSource, dialog.SelectedAppServiceId);
			}
			else if (dialog.AppServiceSource == AppServiceSource.File)
			{
				return Tuple.Create(dialog.AppServiceSource, dialog.FilePath);
			}
			else if (dialog.AppServiceSource == AppServiceSource.Url)
			{
				return Tuple.Create(dialog.AppServiceSource, dialog.AppUrl);
			}
			// Reached for any source other than the three handled above.
			return null;
		}

		public static object CreateConsumedAppServiceNode(ViewParameters viewParameters)
		{
			var consumedAppService = viewParameters.GetParameter<ConsumedAppService>("ConsumedAppService");
			var projectExplorerTreeInfo = viewParameters.GetParameter<ProjectExplorerTreeInfo>("ProjectExplorerTreeInfo");
			// The node takes its explorer operations from the container rather than from the view
			// parameters.
			return new ConsumedAppServiceNode(DIContainer.ServiceLocator.Resolve<IExplorerOperations>(), consumedAppService, projectExplorerTreeInfo);
		}

		public static object GetConsumedAppServiceProperties(ViewParameters viewParameters)
		{
			var consumedAppService = viewParameters.GetParameter<ConsumedAppService>("ConsumedAppService");
			return PropertiesControl.GetCustomTypeDescriptor(new ConsumedAppServiceGridSpec(consumedAppService), consumedAppService);
		}

		public static object ShowConsumedAppServiceEditor(ViewParameters viewParameters)
		{
			var consumedAppService = viewParameters.GetParameter<ConsumedAppService>("ConsumedAppService");
			return new ConsumedAppServiceEditor(consumedAppService);
		}

		public static object ShowAskNameDialog(ViewParameters viewParameters)
		{
			var consumedAppServiceType = DIContainer.ServiceLocator.Resolve<IConsumedAppServiceType>();
			var folder = viewParameters.GetParameter<IFolder>("Folder");
			var suggestedName = viewParameters.GetParameter<string>("SuggestedName");
			// Naming is delegated to the consumed app service type, which is given the folder and
			// the suggested name; its answer is returned unchanged.
			return consumedAppServiceType.AskUserForName(folder, suggestedName);
		}
	}

	/// <summary>
	/// The explorer node of a consumed app service. With experimental features on, its menu can
	/// refresh the connector (implementation) module: refreshing only removes the module, which is
	/// generated again the next time it is needed.
	/// </summary>
	internal class ConsumedAppServiceNode : NamedDocumentNode
	{
		private readonly ConsumedAppService consumedAppService;

		public ConsumedAppServiceNode(IExplorerOperations explorerOperations, ConsumedAppService consumedAppService, ProjectExplorerTreeInfo info)
			: base(explorerOperations, consumedAppService, info)
		{
			this.consumedAppService = consumedAppService;
		}

		protected override void CollectNamedDocumentContextMenu(System.Collections.Generic.IList<Controls.Menus.MenuItemModel> items)
		{
			base.CollectNamedDocumentContextMenu(items);
			// Without experimental features, only the base named-document items are offered.
			if (!ModelerGui.Instance.IncludeExperimentalFeatures)
				return;
			items.Add(new Controls.Menus.ActionMenuItemModel("Refresh implementation module", () => consumedAppService.RemoveImplementationModule()));
		}
	}
}
