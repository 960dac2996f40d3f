/*
 * Supplies a developer menu entry named Deployment that shows which Cloud Foundry distribution
 * flags were passed on the command line. Each of the three sub-items is disabled, so it cannot be
 * clicked, and its check mark only mirrors whether the matching enable option was specified;
 * nothing here changes the options. More than one item can be checked at once, unlike
 * CloudFoundryDistribution, which picks just the first flag found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Deployment.CloudFoundry;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    internal class DeploymentDevMenuProvider : Zenranix.Modeler.Main.IDevMenuProvider
    {
        private readonly IOptionProvider optionProvider;

        #region Construct

        public DeploymentDevMenuProvider([NotNull] IOptionProvider optionProvider)
        {
            if (optionProvider == null) throw new ArgumentNullException("optionProvider");

            this.optionProvider = optionProvider;
        }

        #endregion

        #region IDevMenuProvider

        /// <summary>
        /// Iterator method: the menu is built only when the caller enumerates the result, and a
        /// fresh menu is built on every enumeration.
        /// </summary>
        public IEnumerable<ToolStripItem> CreateItems()
        {
            ToolStripMenuItem deploymentMenuItem = new ToolStripMenuItem("Deployment");

            ToolStripMenuItem cfItem = new ToolStripMenuItem("Cloud Foundry Integration");
            cfItem.Enabled = false;
            cfItem.Checked = this.optionProvider.Options.IsOptionSpecified<EnableCFOption>();
            deploymentMenuItem.DropDownItems.Add(cfItem);

            ToolStripMenuItem helionItem = new ToolStripMenuItem("HP Helion Integration");
            helionItem.Enabled = false;
            helionItem.Checked = this.optionProvider.Options.IsOptionSpecified<EnableHelionOption>();
            deploymentMenuItem.DropDownItems.Add(helionItem);

            ToolStripMenuItem pivotalItem = new ToolStripMenuItem("Pivotal Integration");
            pivotalItem.Enabled = false;
            pivotalItem.Checked = this.optionProvider.Options.IsOptionSpecified<EnablePivotalOption>();
            deploymentMenuItem.DropDownItems.Add(pivotalItem);

            yield return deploymentMenuItem;
        }

        #endregion
    }
}
