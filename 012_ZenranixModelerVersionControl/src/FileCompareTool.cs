/*
 * Opens the user's external compare tool on a working file and its version-control base. It first
 * checks that the configured executable exists and that the argument pattern has both
 * placeholders, showing an error dialog and stopping if not. Then it writes the base version to a
 * temporary file, starts the tool on both files and deletes that temporary file when the tool
 * exits.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.VersionControl.Operations;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class FileCompareTool : IFileCompareTool
    {
        private readonly IFileSystem fileSystem;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IDialogs dialogs;
        private readonly IVersionControlManager versionControlManager;
        private readonly IProcessRunner processRunner;

        public FileCompareTool(IFileSystem fileSystem, IModelerSettingsManager modelerSettingsManager, IDialogs dialogs, IVersionControlManager versionControlManager, IProcessRunner processRunner)
        {
            this.fileSystem = fileSystem;
            this.modelerSettingsManager = modelerSettingsManager;
            this.dialogs = dialogs;
            this.versionControlManager = versionControlManager;
            this.processRunner = processRunner;
        }
		
		public void CompareWithOriginal(string projectDirectory, string fileRelativePath)
		{
            // The relative path is joined to the project directory to give the working copy, the
            // "mine" side of the comparison.
            var myFullPath = System.IO.Path.Combine(projectDirectory, fileRelativePath);

            var program = modelerSettingsManager.Settings.FileComparisonExe;
            var argsPattern = modelerSettingsManager.Settings.FileComparisonArgs;

            if (!fileSystem.FileExists(program))
            {
                dialogs.Error("The file comparison tool '" + program + "' does not exist. Please choose menu 'Edit > Preferences' to change the location of the tool.");
                return;
            }

            // Both placeholders are required, because String.Format below puts the base path into
            // {0} and the working path into {1}. For example, "{0} {1}" becomes "<temp base>
            // <project file>".
            if (!argsPattern.Contains("{0}") || !argsPattern.Contains("{1}"))
            {
                dialogs.Error("The argument pattern for the file comparison tool should include the two placeholders {0} (original) and {1} (mine). Please choose 'Edit > Preferences' to edit the argument pattern.");
                return;
            }

            // retrieve base file
            var baseFullPath = Zenranix.Modeler.Utility.PathUtil.GetTempFileName();
			// This sits outside the try block, so if writing the base file fails, ThrowIfFailed
			// raises to the caller and no tool is started.
			versionControlManager.GetOperation<IWriteBaseFileOperation>(projectDirectory).Execute(myFullPath, baseFullPath).ThrowIfFailed();

            // start file comparison
            try
            {
                // The executable is registered as allowed only while the process is created and
                // started. The finally block removes it again whether starting worked or failed.
                processRunner.AddAllowedPath(program);

                var processInfo = new ProcessInfo
                {
                    FileName = program,
                    Arguments = String.Format(argsPattern, baseFullPath, myFullPath)
                };
                var compareProcess = processRunner.CreateProcess(processInfo);
                // The handler is attached before Start, so the temporary base file is deleted once
                // the tool exits.
                compareProcess.Exited += (sender, args) => RemoveBaseFile(baseFullPath);
                compareProcess.Start();
            }
            catch (Exception e)
            {
                // If starting fails, the Exited handler will never run, so the temporary file is
                // removed here instead.
                RemoveBaseFile(baseFullPath);
                Dialogs.Error("Failed to start the file comparison tool.", e.ToString());
            }
            finally{
                processRunner.RemoveAllowedPath(program);
            }
        }

        private void RemoveBaseFile(string baseFullPath)
        {
            fileSystem.DeleteFile(baseFullPath);
        }
    }
}
