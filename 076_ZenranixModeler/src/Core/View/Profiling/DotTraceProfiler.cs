/*
 * Controls a start/stop profiling session through the JetBrains dotTrace self-profiling API. Start
 * picks a snapshot directory, initializes the profiler under a progress dialog, then attaches and
 * begins collecting. Stop saves and detaches, then opens the directory in the file manager. The
 * isRunning flag and the stored directory carry state between the two calls, so Stop must follow a
 * successful Start.
 */
using System;
using JetBrains.Profiler.SelfApi;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Core.View.Profiling {
    [Service]
    internal class DotTraceProfiler : BaseJetBrainsProfiler, IDotTraceProfiler {
        private readonly IProgressDialog progressDialog;
        private readonly IProcessRunner processRunner;
        /// <summary>
        /// Set only after Start fully succeeds and cleared at the end of Stop; each method throws
        /// if called in the wrong state.
        /// </summary>
        private bool isRunning;
        private string profilingSnapshotDirectory;

        public DotTraceProfiler(IProgressDialog progressDialog, IDialogs dialogs, IFileSystem fileSystem, IProcessRunner processRunner) : base(dialogs, fileSystem) {
            this.progressDialog = progressDialog;
            this.processRunner = processRunner;
        }

        public bool Start() {
            if (isRunning) {
                throw new InvalidOperationException("The profiling session cannot be started because it is already running.");
            }

            var snapshotDirectoryResult = SelectSnapshotDirectory();

            // A failed selection re-enters Start so the user can retry or cancel; the isRunning
            // check passes again because the flag is still false.
            if (snapshotDirectoryResult.Failed) {
                // User has the chance to Cancel or to select a directory again.
                return Start();
            }

            profilingSnapshotDirectory = snapshotDirectoryResult.Value;

            if (string.IsNullOrEmpty(profilingSnapshotDirectory)) {
                return false;
            }


            try {
                // Only initialization runs under the progress dialog. Attaching and starting
                // collection follow directly, and any failure returns false without setting
                // isRunning.
                progressDialog.Do("Initializing profiler.", () => DotTrace.Init());
            }
            catch (Exception ex) {
                dialogs.Error("An error occurred while initializing the profiler.", ex);
                return false;
            }

            try {
                var attachArgs = new DotTrace.Config();
                attachArgs.SaveToDir(profilingSnapshotDirectory);
                DotTrace.Attach(attachArgs);
                DotTrace.StartCollectingData();
            }
            catch (Exception ex) {
                dialogs.Error("And error occurred while starting the profiler.", ex);
                return false;
            }

            isRunning = true;

            return true;
        }

        public void Stop() {
            if (!isRunning) {
                throw new InvalidOperationException("The profiling session cannot be stopped because it is not running.");
            }

            try {
                progressDialog.Do("Saving profiling data", () => {
                    DotTrace.SaveData();
                    DotTrace.Detach();
                });
                // The path is allowed only around opening the folder; if saving throws, the folder
                // is not opened and the error dialog is shown instead.
                fileSystem.AddAllowedPath(profilingSnapshotDirectory);
                processRunner.OpenFolderInFileManager(profilingSnapshotDirectory);
            }
            catch (Exception ex) {
                dialogs.Error("And error occurred while saving the profiler data.", ex);
            }
            finally {
                fileSystem.RemoveAllowedPath(profilingSnapshotDirectory);
            }

            // State is reset whether or not saving failed, so a new session can be started
            // afterwards.
            isRunning = false;
            profilingSnapshotDirectory = null;
        }
    }
}
