/*
 * Runs the open-app dialog. It builds the tab list once at construction (team server, private
 * server when private version control is enabled, then local disk) and hands it to an
 * OpenAppTabSwitchFormPart in OpenExisting mode. Loading, OK validation and the result are
 * delegated to that part.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class OpenAppForm : DefaultFormSpec
    {
        private readonly IVersionControlManager versionControlManager;
        private readonly OpenAppTabSwitchFormPart tabSwitchFormPart;

        public OpenAppForm(IVersionControlManager versionControlManager, IOpenAppFormTabsFactory openAppFormTabsFactory)
        {
            // Must be assigned before GetAvailableTabs runs, because the iterator reads it while
            // ToArray enumerates.
            this.versionControlManager = versionControlManager;
            // ToArray fixes the tabs at construction; with private version control disabled the
            // array is [TeamServer, LocallyOnDisk].
            var availableTabs = GetAvailableTabs().ToArray();
            tabSwitchFormPart = new OpenAppTabSwitchFormPart(openAppFormTabsFactory, availableTabs, DiskLocationOption.OpenExisting);
        }

        public override string Title => "Open App";

        public override string HelpPageName => "open-app-dialog";

        private IEnumerable<AppLocationFormTab> GetAvailableTabs()
        {
            yield return AppLocationFormTab.TeamServer;
            if (versionControlManager.IsPrivateVersionControlEnabled())
            {
                yield return AppLocationFormTab.PrivateServer;
            }
            yield return AppLocationFormTab.LocallyOnDisk;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            tabSwitchFormPart.CollectControls(grp, uiForm);
        }

        public override void OnLoad()
        {
            tabSwitchFormPart.Initialize();
            base.OnLoad();
        }

        public override bool OnOKPressed()
        {
            // A failed pre-commit check keeps the dialog open and skips the base OK handling.
            if (!tabSwitchFormPart.BeforeCommit())
            {
                return false;
            }
            return base.OnOKPressed();
        }

        public OpenAppData GetOpenAppData()
        {
            // Not cast to Checkout, because in OpenExisting mode the disk parts can return either
            // Local or Checkout data.
            return tabSwitchFormPart.GetOpenAppData();
        }
    }
}
