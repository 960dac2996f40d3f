/*
 * Turns the web UI theme conversion status stored in project settings into a project error, one
 * per status other than Done, each pointing to a migration guide page. Every error carries two
 * tasks: a help link and a 'Mark as resolved' action that writes Done back to the same setting
 * inside a global transaction. Once that action has run, the switch matches Done and later checks
 * add no error, so the status field is the only state shared between the check and its fix.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Projects
{
    [Service]
    internal class AtlasConversionChecker : IProjectCheck
    {
        private const string ATLAS_UI_UPDATE_GUIDE_PAGE = "migration-atlas";
        private const string GENERIC_THEME_UPDATE_GUIDE_PAGE = "migration-dom-issues";

        public int Weight => 0;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            // Done, and any status not listed here, falls through without adding a problem.
            switch (project.Settings.GetWebUIPart().ThemeConversionStatus)
            {
                case ThemeConversionStatusEnum.ConvertedChangesInVariables:
                    AddTasks(problems.AddError(ProblemDescriptions.CE6100__THEME_IS_UPDATED_TO_ATLAS2__RECOMPILE), project, ATLAS_UI_UPDATE_GUIDE_PAGE);
                    break;
                case ThemeConversionStatusEnum.ConvertedChangesInCustom:
                    AddTasks(problems.AddError(ProblemDescriptions.CE6101__THEME_IS_UPDATED_TO_ATLAS2__CHECK_CUSTOM_STYLING_AND_RECOMPILE), project, ATLAS_UI_UPDATE_GUIDE_PAGE);
                    break;
                case ThemeConversionStatusEnum.ChangesInAtlas:
                    AddTasks(problems.AddError(ProblemDescriptions.CE6102__ATLAS_MODIFIED__CHECK_YOUR_THEME), project, ATLAS_UI_UPDATE_GUIDE_PAGE);
                    break;
                case ThemeConversionStatusEnum.AtlasNotFound:
                    // Only the missing-Atlas case links to the generic theme guide; the three
                    // Atlas change cases share the Atlas guide.
                    AddTasks(problems.AddError(ProblemDescriptions.CE6103__NO_ATLAS_FOUND__CHECK_YOUR_THEME), project, GENERIC_THEME_UPDATE_GUIDE_PAGE);
                    break;
                case ThemeConversionStatusEnum.Done:
                    break;
            }
        }

        public void OnProjectClosed()
        {
        }

        private static void AddTasks(IProblem error, IProject project, string helpPageUrl)
        {
            error.AddTasks(registry =>
            {
                // The setting is read again through project.Settings when the action runs, not
                // captured when the check runs.
                registry.RegisterAction("Mark as resolved", Result.Success<Action>(() => ModelerCore.GlobalTransactionManager.Do("mark theme conversion as resolved",
                    () => project.Settings.GetWebUIPart().ThemeConversionStatus = ThemeConversionStatusEnum.Done)));
                registry.RegisterHelpPageAction("Help", helpPageUrl);
            });
        }
    }
}
