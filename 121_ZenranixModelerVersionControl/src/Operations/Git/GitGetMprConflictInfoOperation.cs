/*
 * Looks up merge conflict information for a project file and makes sure the base and head files it
 * refers to exist on disk. When the info action yields a value and either the caller asks for
 * refreshed files or one of the two paths is missing, the save action writes the conflicting
 * versions before success is returned. With no value, the result is a failure.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitGetMprConflictInfoOperation : IGetMprConflictInfoOperation
    {
        private readonly IGitGetMprConflictInfoAction gitGetMprConflictInfoAction;
        private readonly IGitSaveConflictingMprsAction saveConflictingMprsAction;
        private readonly IGitVersionControlSystem system;

        public GitGetMprConflictInfoOperation(IGitGetMprConflictInfoAction gitGetMprConflictInfoAction, IGitSaveConflictingMprsAction saveConflictingMprsAction, IGitVersionControlSystem system)
        {
            this.system = system;
            this.gitGetMprConflictInfoAction = gitGetMprConflictInfoAction;
            this.saveConflictingMprsAction = saveConflictingMprsAction;
        }

        public Result<MprConflictInfo> Execute(string projectFilePath, bool withUpdatingFiles = false)
        {
            var getMprConflictInfo = this.gitGetMprConflictInfoAction.Execute(projectFilePath);
            if (getMprConflictInfo.TryGetValue(out var mprConflictInfo))
            {
                // Both files must exist; if either is absent, the save action runs even when
                // withUpdatingFiles is false.
                var projectFilesExist = File.Exists(mprConflictInfo.BaseFilePath) &&
                                       File.Exists(mprConflictInfo.HeadFilePath);

                if (withUpdatingFiles || !projectFilesExist)
                    this.saveConflictingMprsAction.Execute(projectFilePath, false);

                // The info returned is the one read before any saving; it is not read again
                // afterwards.
                return Result.Success(getMprConflictInfo.Value);
            }

            return Result.Failure<MprConflictInfo>("Unable to find conflicts.");
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IGetMprConflictInfoOperation), this.system);
    }

}
