using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class RevertCommitRequest
    {
        /// <summary>
        /// Path and directory are separate inputs. Nothing checks that the file lies in the
        /// directory.
        /// </summary>
        public RevertCommitRequest(string projectFilePath, string projectDir, Revision revision)
        {
            ProjectFilePath = projectFilePath;
            ProjectDir = projectDir;
            Revision = revision;
        }

        public string ProjectFilePath { get; }

        public string ProjectDir { get; }

        public Revision Revision { get; }
    }
}
