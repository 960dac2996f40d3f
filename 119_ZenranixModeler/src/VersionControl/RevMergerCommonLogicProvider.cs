/*
 * Supplies reusable steps for merge processes: a revision version check, a project conversion and
 * a file-conflict check, all working on the shared merge state. Both checks pass an error to the
 * error manager and then cancel the process, while conversion never cancels it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using ModelerResources = Zenranix.Modeler.Properties.Resources;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class RevMergerCommonLogicProvider : IRevMergerCommonLogicProvider
    {
        private readonly IUpdateWorker updateWorker;
        private readonly IRevConverter converter;
        private readonly IVersionControlErrorManager versionControlErrorManager;

        public RevMergerCommonLogicProvider(
            IUpdateWorker updateWorker,
            IRevConverter converter,
            IVersionControlErrorManager versionControlErrorManager)
        {
            this.updateWorker = updateWorker;
            this.converter = converter;
            this.versionControlErrorManager = versionControlErrorManager;
        }

        /// <summary>
        /// revision is a delegate that is called when the step runs, not when it is added, so an
        /// earlier step can still set it. revisionDescription is used in the step title, the
        /// progress message and the worker call.
        /// </summary>
        public void AddCheckVersionStep(IProcess process, IMergeState state, Func<Revision> revision, bool oneRevisionEarlier, string revisionDescription)
        {
            process.AddStep($"Check {revisionDescription} revision", false, info =>
            {
                info.ReportMessage($"Checking {revisionDescription} revision...");
                if (updateWorker.CheckVersion(state, state.Repository, state.Branch, revision(), oneRevisionEarlier, revisionDescription).IsError(out var error))
                {
                    versionControlErrorManager.HandleErrorInteractive(error);
                    info.Cancelled = true;
                }
            });
        }

        public void AddConvertProjectStep(IProcess process, IMergeState state)
        {
            // Whether conversion is needed is decided by the converter; no result is checked, so
            // this step itself never cancels the process.
            process.AddStep(ModelerResources.ConvertProjectProcessTitle, true, info =>
            {
                info.ReportMessage(ModelerResources.ConvertProjectProcessDescription);
                converter.SilentlyConvertIfNeeded(info, state.ProjectFilePath);
            });
        }

        public void AddCheckFileConflictsStep(IProcess process, IMergeState state)
        {
            process.AddStep(Zenranix.Modeler.VersionControl.Properties.Resources.CheckFileConflictsStepTitle, false, info =>
            {
                info.ReportMessage(Zenranix.Modeler.VersionControl.Properties.Resources.CheckFileConflictsStepDescription);
                // The error is shown before the process is cancelled, so the user sees why the
                // merge stopped.
                if (updateWorker.CheckFileConflicts(state).IsError(out var error))
                {
                    versionControlErrorManager.HandleErrorInteractive(error);
                    info.Cancelled = true;
                }
            });
        }
    }
}
