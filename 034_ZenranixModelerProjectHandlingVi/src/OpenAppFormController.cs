/*
 * Shows the open-app dialogs and returns their data as an option, empty when cancelled. The
 * Sprintr-project variant connects a team-server form first and skips the dialog when the project
 * has exactly one branch.
 */
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Common;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    [Service]
    internal class OpenAppFormController : IOpenAppFormController
    {
        private readonly IVersionControlManager versionControlManager;
        private readonly IOpenAppFormTabsFactory openAppFormTabsFactory;

        public OpenAppFormController(IVersionControlManager versionControlManager, IOpenAppFormTabsFactory openAppFormTabsFactory)
        {
            this.versionControlManager = versionControlManager;
            this.openAppFormTabsFactory = openAppFormTabsFactory;
        }

        public Option<OpenAppData> ShowDialog()
        {
            var openAppForm = new OpenAppForm(versionControlManager, openAppFormTabsFactory);
            if (!DialogUtils.ShowEtoDialog(openAppForm))
            {
                return Option.None;
            }
            // The OpenAppData converts implicitly to a filled option.
            return openAppForm.GetOpenAppData();
        }

        public Option<OpenAppData> ShowDialogForSprintrProject(ISprintrProject sprintrProject)
        {
            var openAppForm = new OpenTeamServerAppForm(openAppFormTabsFactory);
            // ConnectToSprintrProject returns the project's branches. With exactly one, the result
            // is read at once without showing the dialog; with zero or several, the dialog is
            // shown.
            if (openAppForm.ConnectToSprintrProject(sprintrProject).Count == 1)
            {
                // On this path the dialog never appears, so OnOKPressed and its pre-commit check
                // do not run.
                return openAppForm.GetOpenAppData();
            }
            if (!DialogUtils.ShowEtoDialog(openAppForm))
            {
                return Option.None;
            }
            return openAppForm.GetOpenAppData();
        }
    }
}
