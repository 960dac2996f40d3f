/*
 * Fans microflow task registration out to the REST and web service operation context menus.
 */
namespace Zenranix.Modeler.Integration.View
{
	using System.Collections.Generic;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Common.Tasks;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Operations;
	using Zenranix.Modeler.Utility;

	internal static class IntegrationMicroflowContextMenu
	{
		private static readonly List<IMicroflowContextMenu> contextMenus = new List<IMicroflowContextMenu>()
		{
			new RestServiceOperationContextMenu(),
			new WebServiceOperationContextMenu()
		};

		/// <summary>
		/// Each menu registers into the same registry in list order; the static list is built once
		/// and shared by every call.
		/// </summary>
		public static void RegisterTasks(TaskRegistry registry, Microflow microflow) => contextMenus.ForEach(c => c.RegisterTasks(registry, microflow));
	}
}
