/*
 * Coordinates the clean, deploy, archive and run actions for a project. Every action first passes
 * a shared prerequisite check: all documents must be saved and a JDK 11 must be present in the
 * configured Java home. Clean, Deploy and CreateDeploymentArchive then stop the local runner, and
 * they call the deployer only if that stop succeeds. Run skips the stop and calls the runner
 * directly inside a profiling scope. When the JDK check fails, the user sees the error with an
 * offer to open the preferences dialog, and the action is abandoned. The settings class also uses
 * the static JDK check to validate a stored JDK location.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.IO;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Main
{
    [Service]
    class DeployAndRunUtil : IDeployAndRunUtil
    {
        private readonly IDeployer deployer;
        private readonly ILocalRunner localRunner;
        private readonly IDocumentManager documentManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IPreferencesDialogFactory preferencesDialogFactory;

        public DeployAndRunUtil(IDeployer deployer, ILocalRunner localRunner, IDocumentManager documentManager, IModelerSettingsManager modelerSettingsManager, IPreferencesDialogFactory preferencesDialogFactory)
        {
            this.deployer = deployer;
            this.localRunner = localRunner;
            this.documentManager = documentManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.preferencesDialogFactory = preferencesDialogFactory;
        }

        public void Clean(IProject project)
        {
            if (!CheckPrerequisites())
                return;

            // The deployer is not called at all when Stop reports failure; the same gate is used
            // by Deploy and CreateDeploymentArchive.
            if (localRunner.Stop())
                deployer.Clean(project);
        }

        public void Deploy(IProject project, bool showSuccessDialog)
        {
            if (!CheckPrerequisites())
                return;

            if (localRunner.Stop())
                deployer.DeployForEclipse(project, project.Settings.ConfigurationSettings.ActiveConfiguration, showSuccessDialog);
        }

        public void CreateDeploymentArchive(IProject project)
        {
            if (!CheckPrerequisites())
                return;

            if (localRunner.Stop())
                deployer.CreateDeploymentArchive(project);
        }

        public void Run(IProject project)
        {
            using (Profiling.Start())
            {
                if (!CheckPrerequisites())
                    return;

                // Runs with the project's active configuration, the same one Deploy passes to the
                // deployer.
                localRunner.Run(project, project.Settings.ConfigurationSettings.ActiveConfiguration);
            }
        }

        /// <summary>
        /// Checks some prerequisites for deploying or running. Shows dialogs to request the user to fix them.
        /// Returns whether it is save to continue. (If false, deploy or run might block.)
        /// </summary>
        private bool CheckPrerequisites()
        {
            using (Profiling.Start())
            {
                // Short-circuits: if the documents are not all saved, the JDK check and its dialog
                // are skipped.
                return documentManager.EnsureAllDocumentsSaved() && CheckJdkValid(modelerSettingsManager.Settings);
            }
        }

        private bool CheckJdkValid(ModelerSettings settings)
        {
            // Locations derives the Java home directory from the modeler settings.
            var result = DoesDirectoryContainSupportedJdk(Locations.GetJavaHomeDir(settings));
            if (!result.Successful)
            {
                ShowEditPreferencesDialog(result.ErrorMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks in order that the path is non-empty, that the directory and bin/javac.exe exist,
        /// that javac.exe has a product version, and that this version begins with "11.". For
        /// example, a product version of "11.0.2" passes, "17.0.1" fails with the version-11
        /// message, and a folder without javac.exe fails with the not-found message.
        /// </summary>
        public static Result DoesDirectoryContainSupportedJdk(string javaHomeDir)
        {
            if (string.IsNullOrEmpty(javaHomeDir))
                return Result.Failure("No JDK directory was selected.");

            var javac = System.IO.Path.Combine(javaHomeDir, "bin", "javac.exe");
            if (!Directory.Exists(javaHomeDir) || !File.Exists(javac))
                return Result.Failure("Java Development Kit (JDK) was not found.");

            var version = FileVersionInfo.GetVersionInfo(javac).ProductVersion;
            if (version is null)
                return Result.Failure("Java Development Kit (JDK) was not found.");

            // Ordinal prefix test, so "11." followed by anything passes, while "110.0" or "1.11"
            // do not.
            if (!version.StartsWith("11.", StringComparison.Ordinal))
                return Result.Failure("Java Development Kit (JDK) version 11 is required.");

            return Result.Success();
        }

        private void ShowEditPreferencesDialog(string problem)
        {
            // AskInfo returns the label of the chosen button. Only "Edit preferences" opens the
            // dialog, and either way the caller still returns false.
            if (Dialogs.AskInfo(problem + "\r\n\r\nPlease check the JDK directory in the Preferences dialog (Edit > Preferences).", new List<string> { "Edit preferences", "Cancel" }, "Edit preferences") == "Edit preferences")
                DialogUtils.ShowEtoDialog(preferencesDialogFactory.Create());
        }
    }
}
