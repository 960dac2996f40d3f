/*
 * Writes two blobs of the conflicted project file to disk and then records conflict file paths on
 * the caller's state. Execute finds the project file's entry among the index conflicts by its path
 * relative to the project directory. It reads the ancestor and theirs blobs and writes them to
 * paths that GitUtils derives from the project file path, creating their directory first.
 * SaveConflictedMprFiles runs Execute first. Only when the state reports a conflicted project file
 * does it ask the conflict-info action for the paths and store them.
 */
using System;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitSaveConflictingMprsAction : IGitSaveConflictingMprsAction
    {
        private readonly IFileSystem fileSystem;
        private readonly IGitGetFileConflictInfoAction gitGetFileConflictInfoAction;

        public GitSaveConflictingMprsAction(IFileSystem fileSystem, IGitGetFileConflictInfoAction gitGetFileConflictInfoAction)
        {
            this.fileSystem = fileSystem;
            this.gitGetFileConflictInfoAction = gitGetFileConflictInfoAction;
        }

        public Result<Nothing, VersionControlError> Execute(IRepository repository, string projectFilePath, string projectDirectory)
        {
            var projectFileName = projectFilePath.ToRelativePath(projectDirectory);
            var conflict = repository.Index.Conflicts.SingleOrDefault(c => (c.Ours ?? c.Theirs ?? c.Ancestor)?.Path == projectFileName);

            // A missing conflict is treated as a caller error and thrown, not returned as an error
            // result.
            if (conflict == null)
            {
                throw new InvalidOperationException("Conflict should not be null");
            }

            var ancestorBlob = repository.Lookup<Blob>(conflict.Ancestor.Id);
            var theirsBlob = repository.Lookup<Blob>(conflict.Theirs.Id);

            // If either blob is not found, nothing is written and an error result is returned
            // instead.
            if (ancestorBlob != null && theirsBlob != null)
            {
                var (oursFilePath, theirsFilePath) = GitUtils.GetConflictedMprsFilePaths(projectFilePath);

                var conflictFilesPath = Path.GetDirectoryName(oursFilePath).ThrowIfNull();
                // Created before either file is opened, so each write has an existing parent
                // directory.
                fileSystem.CreateDirectory(conflictFilesPath);

                // Each using block closes its file before the next one is opened. Each blob's
                // whole content stream is copied across.
                using (var oursWriteStream = fileSystem.OpenNewFileForWriting(oursFilePath))
                {
                    ancestorBlob.GetContentStream().CopyTo(oursWriteStream);
                }

                using (var theirsWriteStream = fileSystem.OpenNewFileForWriting(theirsFilePath))
                {
                    theirsBlob.GetContentStream().CopyTo(theirsWriteStream);
                }

                return NewResult.Ok();
            }

            return NewResult.Error(new VersionControlError("Could not create conflicting mpr files because the repository did not find associated objects."));
        }

        public Result<Nothing, VersionControlError> SaveConflictedMprFiles(IRepository repository, ICheckConflictState state)
        {
            var saveConflictingMprsResult = Execute(repository, state.ProjectFilePath, state.ProjectDirectory);

            // An error from Execute is returned as is, and the state is left unchanged.
            if (saveConflictingMprsResult.IsError)
            {
                return saveConflictingMprsResult.Map();
            }

            // Conflict paths are recorded only when the state reports a conflicted project file;
            // otherwise only the files are written.
            if (state.IsProjectFileConflicted)
            {
                var conflictInfo = gitGetFileConflictInfoAction.Execute(repository, state.ProjectFilePath);
                // Using Value even if resulted Option is None since it was checked before that project file conflict exists and FileConflictInfo should also be present
                state.SetConflictedFilePaths(conflictInfo.Value);
            }

            return NewResult.Ok();
        }
    }
}
