/*
 * Prepares a project for a commit in three separate steps: creating empty files that the code-file
 * managers expect, running the pre-commit preparers while giving the user a chance to stop after
 * each failure, and passing file management to the operation of the project's version control
 * system. The class holds only injected collaborators and keeps no state between calls. None of
 * its methods depends on another having run first, so the caller decides the order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class CommitFileManager : ICommitFileManager
    {
        private readonly IEnumerable<ICodeFilesManager> codeFilesManagers;
        private readonly IFileSystem fileSystem;
        private readonly IVersionControlManager versionControlManager;
        private readonly IEnumerable<IPreCommitPreparer> preCommitManagers;
        private readonly IUserCommunication userComms;

        public CommitFileManager(IEnumerable<ICodeFilesManager> codeFilesManagers, IFileSystem fileSystem,
            IVersionControlManager versionControlManager, IEnumerable<IPreCommitPreparer> preCommitManagers,
            IUserCommunication userComms)
        {
            this.codeFilesManagers = codeFilesManagers;
            this.fileSystem = fileSystem;
            this.versionControlManager = versionControlManager;
            this.preCommitManagers = preCommitManagers;
            this.userComms = userComms;
        }

        public void GenerateFiles(IProject project)
        {
            foreach (var codeFilesManager in this.codeFilesManagers)
            {
                // Managers are handled one after another, and nothing here catches exceptions, so
                // a manager that throws stops the managers after it from running.
                this.GenerateEmptyFiles(project, codeFilesManager);
            }
        }

        public Result ExecuteNonVersionControlPreparers(IProject project)
        {
            // Each prompt overwrites this flag, so only the answer to the latest failure counts. A
            // preparer that succeeds leaves the flag as it was, which is true whenever the loop
            // gets that far.
            bool continueCommit = true;
            const string promptString =
                "There was an error while performing {0} do you still want to continue? Error: {1}";
            foreach (var codeActionPreparer in this.preCommitManagers)
            {
                try
                {
                    // A failed result and a thrown exception lead to the same prompt, filled with
                    // the preparer's ActionName and the error text.
                    var result = codeActionPreparer.Prepare(project);
                    if (result.Failed)
                    {
                        continueCommit = this.userComms.AskUserToConfirm(Localizations.I18n(promptString,
                            codeActionPreparer.ActionName, result.ErrorMessage));
                    }
                }
                catch (Exception ex)
                {
                    continueCommit = this.userComms.AskUserToConfirm(Localizations.I18n(promptString,
                        codeActionPreparer.ActionName, ex.Message));
                }

                // The first refusal cancels at once and later preparers do not run. Confirming
                // moves on to the next preparer.
                if (continueCommit == false)
                {
                    return Result.Failure("Cancelled by user.");
                }
            }

            // Success is returned when every preparer succeeded or every failure was confirmed,
            // and also when there are no preparers at all.
            return Result.Success();
        }

        private void GenerateEmptyFiles(IProject project, ICodeFilesManager codeFilesManager)
        {
            // Directories are created before the loop so the empty files can be written inside
            // them.
            codeFilesManager.CreateDirectories(project);
            foreach (var relativeFilePath in codeFilesManager.GetRelativeFilePaths(project))
            {
                var fullFilePath = Path.Combine(project.ProjectDir, relativeFilePath);
                // Existing files are left untouched, so running generation again keeps their
                // content. For example, with project dir D and relative path a/b.txt, D/a/b.txt is
                // created only if it is absent.
                if (!this.fileSystem.FileExists(fullFilePath))
                {
                    this.fileSystem.CreateEmptyFile(fullFilePath);
                }
            }
        }

        public Result DoFileManagement(IProject project)
        {
            // In VersionControlManager, a project without a system, or a system lacking this
            // operation, makes GetOperation throw instead of returning a result.
            var vci = this.versionControlManager.GetProjectVersioningInfo(project.ProjectDir);
            var doFileManagementOp = this.versionControlManager.GetOperation<IDoFileManagementOperation>(vci.VersionControlSystem);
            var doFileManagementRequest = new DoFileManagementRequest(project.Name, project.ProjectDir, project.FilePath);

            return doFileManagementOp.Execute(doFileManagementRequest);
        }
    }
}
