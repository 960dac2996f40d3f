/*
 * Adds a "Batch update button icons..." item to the Tools menu. Clicking it runs a
 * BatchButtonIconUpdater on the current project. Project open and close events keep the item
 * enabled only while a project is loaded.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Icons
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Plugins.Gui;
    using Zenranix.Modeler.Utility;

    [Service]
    internal class BatchButtonIconPlugin : GuiPluginBase
    {
        private readonly IProjectManager projectManager;
        private readonly ToolStripMenuItem batchUpdateItem;

        public BatchButtonIconPlugin([NotNull] IProjectManager projectManager)
        {
            // can't inject ModelerCore because it introduces a dependency cycle.

            if (projectManager == null)
            {
                throw new ArgumentNullException("projectManager");
            }

            this.projectManager = projectManager;

            this.batchUpdateItem = new ToolStripMenuItem("Batch update button icons...", null, (s, e) =>
            {
                // The project is fetched through the ModelerGui singleton at click time, because
                // only the project manager is injected.
                new BatchButtonIconUpdater(((ModelerCore)ModelerGui.Instance).Project).Update();
            });

            // Both events re-evaluate the enabled state. The call below covers a project that is
            // already open, or absent, at construction.
            projectManager.ProjectOpened += (project, _) => UpdateUI();
            projectManager.ProjectClosed += (project, _) => UpdateUI();

            UpdateUI();
        }

        public override void Init()
        {
        }

        public override void InitUI(MenuStrip menuStrip)
        {
            // First throws if no "&Tools" item exists, so this must run after that menu has been
            // built.
            var toolsMenu = menuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "&Tools");
            toolsMenu.DropDownItems.Add(new ToolStripSeparator());
            toolsMenu.DropDownItems.Add(this.batchUpdateItem);
        }

        private void UpdateUI()
        {
            this.batchUpdateItem.Enabled = this.projectManager.Project != null;
        }
    }
}
