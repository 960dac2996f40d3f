/*
 * Project explorer "Settings" child of a consumed app service, with no children of its own.
 * Activating it and opening its context menu hand off to the service's Edit and
 * AddContextMenuItems, and rename and delete do nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.AppServices
{
    using Zenranix.Modeler.Storage;

    class ConsumedAppServiceSettingsNode : DefaultProjectExplorerNode
	{
		private readonly ConsumedAppService appService;

		public ConsumedAppServiceSettingsNode(ConsumedAppService appService, ProjectExplorerTreeInfo info)
			: base(appService, "Settings", settings, false, ListUtil.New<ProjectExplorerNode>(), info)
		{
			this.appService = appService;
		}

		private static readonly Image settings = Zenranix.Modeler.Properties.Resources.settings;

		public override void NodeActivated()
		{
			appService.Edit();
		}

		public override void ContextMenuOpening(ProjectExplorerControl control, List<ToolStripItem> items)
		{
			// The base menu items are not added; only the service's own items appear.
			appService.AddContextMenuItems(items);
		}

		public override void Rename()
		{
			// Not supported (cannot rename WSDL).
		}

		public override void Delete()
		{
			// Not supported (cannot delete WSDL).
		}

	}
}
