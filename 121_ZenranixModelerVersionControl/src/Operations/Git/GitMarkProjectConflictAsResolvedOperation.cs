/*
 * Marks the project file's conflict as resolved and then does the same for the "mprcontents" entry
 * in the same directory, passing true to the action both times. The second call runs only if the
 * first one succeeded. The method returns the result of the last call it made.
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
    internal class GitMarkProjectConflictAsResolvedOperation : IMarkProjectConflictAsResolvedOperation
    {
        private readonly IGitMarkConflictAsResolvedAction markConflictAsResolvedAction;
        private readonly IGitVersionControlSystem system;

        public GitMarkProjectConflictAsResolvedOperation(
            IGitMarkConflictAsResolvedAction markConflictAsResolvedAction,
            IGitVersionControlSystem system)
        {
            this.markConflictAsResolvedAction = markConflictAsResolvedAction;
            this.system = system;
        }

        public (System.Type, Api.IVersionControlSystem) Signature => (typeof(IMarkProjectConflictAsResolvedOperation), system);

        public Result Execute(string projectFilePath)
        {
            // For example, "C:\work\App\App.mpr" yields the directory "C:\work\App" and the file
            // name "App.mpr". That same directory is then reused for the mprcontents call.
            var projectDir = Utility.ObjectUtil.ThrowIfNull(Path.GetDirectoryName(projectFilePath));
            var projectFileName = Path.GetFileName(projectFilePath);
            var result = markConflictAsResolvedAction.Execute(projectDir, projectFileName, true);
            // Because the method stops after a failed first call, a returned failure always
            // belongs to the project file. After a success, the returned result is the one from
            // mprcontents.
            if (result.Successful)
            {
                result = markConflictAsResolvedAction.Execute(projectDir, "mprcontents", true);
            }

            return result;
        }
    }
}
