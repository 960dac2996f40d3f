/*
 * Open dialog limited to the team-server tab in OpenExisting mode. The controller calls
 * ConnectToSprintrProject before showing it; that call locks the project, connects the tab and
 * returns the branches, so the caller can decide whether to skip the dialog. OK runs the tab's
 * pre-commit check before the base OK handling.
 */
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.ProjectHandling.Openers;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class OpenTeamServerAppForm: DefaultFormSpec
    {
        private readonly TeamServerFormPart teamServerTab;

        public OpenTeamServerAppForm(IOpenAppFormTabsFactory openAppFormTabsFactory)
        {
            teamServerTab = openAppFormTabsFactory.CreateTeamServerTab(DiskLocationOption.OpenExisting);
        }

        public override string Title => "Open Team Server App";

        public override string HelpPageName => "open-app-dialog";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec appGroup = grp.AddGroupBox("Where is your App stored?");

            // The tab receives both the outer group and the new group box to place its controls
            // in.
            teamServerTab.CollectControls(grp, appGroup);
        }

        public override void OnLoad()
        {
            teamServerTab.Initialize();
            base.OnLoad();
        }

        public override bool OnOKPressed()
        {
            // A failed check keeps the dialog open.
            if (!teamServerTab.BeforeCommit())
            {
                return false;
            }
            return base.OnOKPressed();
        }

        public IReadOnlyList<IRevLine> ConnectToSprintrProject(ISprintrProject sprintrProject)
        {
            teamServerTab.SprintrProject = sprintrProject;
            teamServerTab.LockProjectChoice = true;
            teamServerTab.Connect();
            // The branches are read after Connect; the controller treats a count of exactly one as
            // enough to skip the dialog.
            return teamServerTab.Branches;
        }

        public OpenAppData GetOpenAppData()
        {
            return teamServerTab.GetOpenAppData();
        }
    }
}
