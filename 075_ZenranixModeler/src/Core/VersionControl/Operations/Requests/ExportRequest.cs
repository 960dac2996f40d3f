/*
 * Immutable input for exporting a given revision of a local branch from a remote repository. It
 * names both the project directory and the export destination directory.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class ExportRequest
    {
        /// <summary>
        /// The two directories are adjacent string parameters, so swapping them at a call site
        /// still compiles and goes unnoticed.
        /// </summary>
        public ExportRequest(IRemoteRepository repository, ILocalGitBranch branch, Revision revision, string projectDirectory, string exportDirectory)
        {
            Repository = repository;
            Branch = branch;
            Revision = revision;
            ProjectDirectory = projectDirectory;
            ExportDirectory = exportDirectory;
        }

        public IRemoteRepository Repository { get; }
        public ILocalGitBranch Branch { get; }
        public Revision Revision { get; }
        public string ProjectDirectory { get; }
        public string ExportDirectory { get; }
    }
}
