/*
 * Lets the user choose where the App to open is stored: Team Server, private server or local disk.
 * Form building, pre-commit checks and the final OpenAppData are all passed to the part for the
 * chosen location. The factory builds all three parts at construction, but only the selected one
 * adds controls. Switching location clears every part, so input from an earlier choice cannot leak
 * into the result. The local-disk choice rebuilds the form itself, so that its controls appear.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class OpenAppTabSwitchFormPart
    {
        /// <summary>
        /// Locations offered to the user, in display order. The first one becomes the initial
        /// selection, so the array must not be empty, because First() throws on an empty sequence.
        /// </summary>
        private readonly AppLocationFormTab[] availableTabs;
        private readonly TeamServerFormPart teamServerTab;
        private readonly PrivateServerFormPart privateServerTab;
        private readonly LocalAppFormPart localAppTab;
        private AppLocationFormTab selectedTab;

        public OpenAppTabSwitchFormPart(IOpenAppFormTabsFactory openAppFormTabsFactory, AppLocationFormTab[] availableTabs, DiskLocationOption diskLocationOption)
        {
            this.availableTabs = availableTabs;

            selectedTab = availableTabs.First();

            teamServerTab = openAppFormTabsFactory.CreateTeamServerTab(diskLocationOption);
            privateServerTab = openAppFormTabsFactory.CreatePrivateServerTab(diskLocationOption);
            localAppTab = openAppFormTabsFactory.CreateLocalAppTab();
        }

        public void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var appGroup = grp.AddGroupBox("Where is your App stored?");

            // With only one location there is nothing to choose, so the radio buttons are left out
            // and the first entry stays selected.
            if (availableTabs.Length > 1)
            {
                appGroup.AddRadioButtons("Version Control Type", availableTabs, EnumUtil.GetCaption, false)
                    .ShowLabel(false)
                    .Get(() => selectedTab)
                    .Set(t => SetSelectedTab(t, uiForm));
            }

            GenerateTabs(grp, appGroup, uiForm);
        }

        /// <summary>
        /// Only the Team Server part needs set-up before the form is shown: it retrieves
        /// collaboration information under a progress indicator.
        /// </summary>
        public void Initialize()
        {
            teamServerTab.Initialize();
        }

        /// <summary>
        /// Only the selected location's part adds controls. A location value not listed here adds
        /// nothing below the group box.
        /// </summary>
        private void GenerateTabs(IGroup grp, GroupBoxSpec appGroup, IUIFrameworkForm uiForm)
        {
            switch (selectedTab)
            {
                case AppLocationFormTab.TeamServer:
                    teamServerTab.CollectControls(grp, appGroup);
                    break;

                case AppLocationFormTab.PrivateServer:
                    privateServerTab.CollectControls(grp, appGroup);
                    break;

                case AppLocationFormTab.LocallyOnDisk:
                    localAppTab.CollectControls(appGroup, uiForm);
                    break;
            }
        }

        /// <summary>
        /// All three parts are cleared, not just the one left behind, so none of them keeps a
        /// selection the user has moved away from.
        /// </summary>
        private void SetSelectedTab(AppLocationFormTab _selectedTab, IUIFrameworkForm uiForm)
        {
            selectedTab = _selectedTab;
            teamServerTab.ClearForm();
            privateServerTab.ClearForm();
            localAppTab.ClearForm();

            // For the local-disk choice, the form is rebuilt to show that part's controls, then
            // the open-file dialog is shown right away.
            if (selectedTab == AppLocationFormTab.LocallyOnDisk)
            {
                uiForm.RebuildContents();
                localAppTab.ShowOpenFileDialog(uiForm);
            }
        }

        /// <summary>
        /// Only the two remote parts have a pre-commit check here; the local-disk choice always
        /// passes.
        /// </summary>
        public bool BeforeCommit()
        {
            if (selectedTab == AppLocationFormTab.TeamServer && !teamServerTab.BeforeCommit())
            {
                return false;
            }

            if (selectedTab == AppLocationFormTab.PrivateServer && !privateServerTab.BeforeCommit())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A location value not listed here throws ArgumentOutOfRangeException instead of returning
        /// null.
        /// </summary>
        public OpenAppData GetOpenAppData()
        {
            switch (selectedTab)
            {
                case AppLocationFormTab.TeamServer:
                    return teamServerTab.GetOpenAppData();
                case AppLocationFormTab.PrivateServer:
                    return privateServerTab.GetOpenAppData();
                case AppLocationFormTab.LocallyOnDisk:
                    return localAppTab.GetOpenAppData();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
