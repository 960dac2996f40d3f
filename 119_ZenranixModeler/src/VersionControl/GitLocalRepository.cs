/*
 * Git repository identified only by a local directory path; it reports Git as its system and never
 * links to a Sprintr project, since GetSprintrProject always returns an empty option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    internal class GitLocalRepository : IRemoteRepository
    {
        public GitLocalRepository(string localDirectory) {
            LocalDirectory = localDirectory;
        }

        public Option<ISprintrProject> GetSprintrProject() {
            return Option.None;
        }

        public VersionControlSystem VersionControlSystem => VersionControlSystem.Git;
        public string LocalDirectory { get; }
    }
}
