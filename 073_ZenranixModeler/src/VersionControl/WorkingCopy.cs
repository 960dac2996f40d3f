using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    internal class WorkingCopyBuilder
    {
        private readonly IRevRepositoryFactory revRepositoryFactory;
        private Uri branchUri;
        private Uri repositoryUri;

        public WorkingCopyBuilder(IRevRepositoryFactory revRepositoryFactory)
        {
            this.revRepositoryFactory = revRepositoryFactory;
        }

        public WorkingCopyBuilder SetBranchUri(Uri value)
        {
            branchUri = value;
            return this;
        }

        public WorkingCopyBuilder SetRepositoryUri(Uri value)
        {
            repositoryUri = value;
            return this;
        }

        public Option<IWorkingCopy> TryBuild()
        {
            // Both URIs are required; if either setter was skipped or given null, no working copy
            // is built.
            if (branchUri == null || repositoryUri == null)
            {
                return Option.None;
            }

            var branchKind = BranchFactory.Create(repositoryUri.MakeRelativeUri(branchUri));

            return new WorkingCopy(revRepositoryFactory.Create(repositoryUri), branchKind);
        }
    }

    [Service]
    internal class WorkingCopyFactory : IWorkingCopyFactory
    {
        private readonly IVersionControlConnector versionControlConnector;
        private readonly IRevRepositoryFactory revRepositoryFactory;

        public WorkingCopyFactory(
            IVersionControlConnector versionControlConnector,
            IRevRepositoryFactory revRepositoryFactory)
        {
            this.versionControlConnector = versionControlConnector;
            this.revRepositoryFactory = revRepositoryFactory;
        }

        /// <inheritdoc />
        public IWorkingCopy Create(Uri repositoryRootUrl, IRevLine branch)
        {
            return new WorkingCopy(revRepositoryFactory.Create(repositoryRootUrl), branch);
        }

        public IWorkingCopy Create(IRevRepository repository, IRevLine branch)
        {
            return new WorkingCopy(repository, branch);
        }

        /// <inheritdoc />
        public IWorkingCopy TryCreate(string projectFilePath)
        {
            WorkingCopyFormat? format;
            return TryCreate(projectFilePath, out format);
        }

        /// <inheritdoc />
        public IWorkingCopy TryCreate(string projectFilePath, out WorkingCopyFormat? format)
        {
            // format is cleared first so it is defined if an exception cuts the steps short; if
            // the format call succeeds and a later call throws, the caller still gets the format.
            format = null;
            Option<IWorkingCopy> result = Option.None;
            try
            {
                // GetProjectPath returns null for an empty path or one that GetDirectoryName
                // rejects with ArgumentException, and that null folder is passed on to the
                // connector.
                var projectFolderPath = GetProjectPath(projectFilePath);
                format = versionControlConnector.GetWorkingCopyFormat(projectFilePath);
                // For any other format the result stays None and no working copy is returned,
                // though the format is still reported through the out parameter.
                if (format == WorkingCopyFormat.UpToDate)
                {
                    result = new WorkingCopyBuilder(revRepositoryFactory)
                        .SetRepositoryUri(versionControlConnector.GetRepositoryRoot(projectFilePath))
                        .SetBranchUri(versionControlConnector.GetUriFromWorkingCopy(projectFolderPath))
                        .TryBuild();
                }
            }
            catch (Exception)
            {
            }

            return result.ValueOrDefault();
        }

        private static string GetProjectPath(string projectFilePath)
        {
            if (string.IsNullOrEmpty(projectFilePath))
            {
                return null;
            }

            string path = null;

            try
            {
                path = System.IO.Path.GetDirectoryName(projectFilePath);
            }
            catch (ArgumentException)
            {
            }

            return path;
        }
    }

    /// <summary>
    /// A remote repository connection
    /// </summary>
    public class WorkingCopy : IWorkingCopy
    {
        public WorkingCopy(IRevRepository repository, IRevLine branch)
        {
            Repository = repository;
            Branch = branch;
        }

        public IRevRepository Repository { get; }

        /// <summary>
        /// Gets the current branch
        /// </summary>
        public IRevLine Branch { get; }

        /// <summary>
        /// Gets the url of the current branch
        /// </summary>
        public Uri Url => new Uri(Repository.RootUrl + Branch.RelativeUrl);

        /// <summary>
        /// Gets the url of the root of the remote repository
        /// </summary>
        public Uri RootUrl => new Uri(Repository.RootUrl);

        /// <summary>
        /// Keeps the same repository object and replaces only the line; the current instance is
        /// unchanged.
        /// </summary>
        public IWorkingCopy WithBranch(IRevLine branch)
        {
            return new WorkingCopy(Repository, branch);
        }

        private bool Equals(WorkingCopy other)
        {
            if (other == null)
            {
                return false;
            }

            // The same reference, or an equal repository and an equal line; when both lines are
            // RevLines, the line check uses their type-and-name equality.
            return ReferenceEquals(this, other)
                   || Equals(other.Repository, Repository) && Equals(other.Branch, Branch);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact type, so a subclass instance never equals a WorkingCopy.
            if (obj.GetType() != typeof(WorkingCopy))
            {
                return false;
            }

            return Equals((WorkingCopy)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines the two hashes that Equals compares, with the same multiply-by-397 and XOR
            // pattern.
            return (Repository.GetHashCode() * 397) ^ Branch.GetHashCode();
        }
    }
}
