/*
 * Marks a conflict as resolved through the Git action, either for the project file itself or for
 * any file inside the project. The project-file overload passes true to the action and the
 * relative-path overload passes false. The relative-path overload is called with the project
 * directory and a path relative to it.
 */
using System.IO;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions.Git;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitMarkConflictAsResolvedOperation : IMarkConflictAsResolvedOperation
    {
        private readonly IGitMarkConflictAsResolvedAction markConflictAsResolvedAction;
        private readonly IGitVersionControlSystem system;

        public GitMarkConflictAsResolvedOperation(
            IGitMarkConflictAsResolvedAction markConflictAsResolvedAction,
            IGitVersionControlSystem system)
        {
            this.system = system;
            this.markConflictAsResolvedAction = markConflictAsResolvedAction;
        }

        public Result Execute(string projectFilePath)
        {
            // The project file path is split into a directory and a file name. For example,
            // "C:\work\App\App.mpr" yields "C:\work\App" and "App.mpr". A null directory (from
            // GetDirectoryName) goes through ThrowIfNull before it can reach the action.
            var projectDir = Utility.ObjectUtil.ThrowIfNull(Path.GetDirectoryName(projectFilePath));
            var projectFileName = Path.GetFileName(projectFilePath);
            return markConflictAsResolvedAction.Execute(projectDir, projectFileName, true);
        }

        public Result Execute(string projectPath, string relativeFilePath)
        {
            // The caller already supplies the project directory and a path relative to it, so no
            // splitting is needed.
            return markConflictAsResolvedAction.Execute(projectPath, relativeFilePath, false);
        }

        public (System.Type, Api.IVersionControlSystem) Signature => (typeof(IMarkConflictAsResolvedOperation), system);
    }
}
