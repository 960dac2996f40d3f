/*
 * Captures a single memory snapshot of the running application with the JetBrains dotMemory
 * self-profiling API. TakeSnapshot asks for a target directory and then runs InternalTakeSnapshot
 * inside a progress dialog. InternalTakeSnapshot runs init, attach, snapshot and detach as ordered
 * steps that share one cancellation flag. Afterwards the directory is opened in the file manager
 * if the capture completed, or deleted otherwise. The file system abstraction is allowed to use
 * the path only while that happens.
 */
using System;
using JetBrains.Profiler.SelfApi;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility.Progress;
using IProcessRunner = Zenranix.Modeler.Utility.Processes.IProcessRunner;

namespace Zenranix.Modeler.Core.View.Profiling {
    [Service]
    internal class DotMemoryProfiler : BaseJetBrainsProfiler, IDotMemoryProfiler {
        private IProgressDialog progressDialog;
        private IProcessRunner processRunner;

        public DotMemoryProfiler(IProgressDialog progressDialog, IDialogs dialogs, IFileSystem fileSystem, IProcessRunner processRunner) : base(dialogs, fileSystem) {
            this.progressDialog = progressDialog;
            this.processRunner = processRunner;
        }

        public void TakeSnapshot() {
            var snapshotDirectoryResult = SelectSnapshotDirectory();

            // The recursive call handles the rest, so this frame returns once it is done.
            if (snapshotDirectoryResult.Failed) {
                // User has the chance to Cancel or to select a directory again.
                TakeSnapshot();
                return;
            }

            var profilingSnapshotDirectory = snapshotDirectoryResult.Value;

            // A null or empty directory ends the operation here, before any profiler call is made.
            if (string.IsNullOrEmpty(profilingSnapshotDirectory)) {
                return;
            }

            // The boolean result selects the cleanup below: false deletes the partial output, and
            // true opens the folder.
            bool isCompleted = progressDialog.Do(false, true, info => InternalTakeSnapshot(profilingSnapshotDirectory, info));

            try {
                // The directory is allowed only for the delete or open call, and the finally block
                // withdraws it even if either call throws.
                fileSystem.AddAllowedPath(profilingSnapshotDirectory);

                if (!isCompleted) {
                    SafeDeleteSnapshotDirectory(profilingSnapshotDirectory);
                }
                else {
                    processRunner.OpenFolderInFileManager(profilingSnapshotDirectory);
                }
            }
            finally {
                fileSystem.RemoveAllowedPath(profilingSnapshotDirectory);
            }
        }

        private void InternalTakeSnapshot(string profilingSnapshotDirectory, IProgressInfo info) {
            // Runs one step unless cancellation was already requested, and forceExecute skips that
            // check. An exception becomes a cancellation request plus an error dialog, so it does
            // not escape and stops the later non-forced steps.
            void DoStep(LocalizableString stepName, Action step, bool forceExecute = false) {
                // Check if cancelled
                try {
                    if (!forceExecute && info.IsCancellationRequested) {
                        return;
                    }

                    info.ReportMessage(stepName.Concat(". ", "The application might be frozen while executing the operation.".I18n()));
                    step();
                }
                catch (Exception ex) {
                    // Request cancellation so the remaining steps are skipped
                    info.RequestCancellation();
                    dialogs.Error("An error occurred while {0}. Please try to capture memory snapshot again. Note, that the folder you selected for the profiling report might contain partial data.".I18n(stepName.ToLower()), ex);
                }
            }

            // Order matters because attaching needs an initialized profiler and the snapshot needs
            // an attached session. For example, if attaching throws, cancellation is requested,
            // the snapshot step is skipped, and only the forced detach still runs.
            DoStep("Initializing the profiler", () => DotMemory.Init());
            DoStep("Attaching to the process", () => {
                var attachArgs = new DotMemory.Config();
                attachArgs.SaveToDir(profilingSnapshotDirectory);
                DotMemory.Attach(attachArgs);
            });
            DoStep("Capturing memory snapshot", () => DotMemory.GetSnapshot());

            // We need to detach in any case, if there was a cancellation (so we don't leave it locked) or not
            DoStep("Detaching from the process", SafeDetach, forceExecute: true);
        }

        /// <summary>
        /// Detach errors are swallowed, so the forced final step adds no error dialog of its own on
        /// top of one from an earlier step.
        /// </summary>
        private static void SafeDetach() {
            try {
                DotMemory.Detach();
            }
            catch {
                // ignored
            }
        }

        /// <summary>
        /// Deletion failures are swallowed, so cleanup after an incomplete capture does not throw
        /// out of TakeSnapshot.
        /// </summary>
        private void SafeDeleteSnapshotDirectory(string directory) {
            try {
                fileSystem.DeleteDirectory(directory);
            }
            catch {
                // ignored
            }
        }
    }
}
