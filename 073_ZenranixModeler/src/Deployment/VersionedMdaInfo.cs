/*
 * Gathers version control facts about a project as steps added to a Process: the branch lines, the
 * highest tagged version per branch, and the last commit. Each Add method only registers a step.
 * The matching property is set when the process runs that step and stays null until then. Every
 * step opens the local checkout from the project file on its own and throws
 * InvalidOperationException when none can be created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Deployment
{
    public class VersionedMdaInfo
    {
        private readonly IProject project;
        private readonly IVersionControlConnector versionControlConnector;
        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IBranchLineManager branchLineManager;

        public VersionedMdaInfo(IProject project, IVersionControlConnector versionControlConnector, 
            ILocalCheckoutFactory localCheckoutFactory, IBranchLineManager branchLineManager)
        {
            this.project = project;
            this.versionControlConnector = versionControlConnector ?? throw new ArgumentNullException(nameof(versionControlConnector));
            this.localCheckoutFactory = localCheckoutFactory ?? throw new ArgumentNullException(nameof(localCheckoutFactory));
            this.branchLineManager = branchLineManager ?? throw new ArgumentNullException(nameof(branchLineManager));
        }

        /// <summary>
        /// The private main line comes first, followed by the branches the connector reports, in
        /// the connector's order.
        /// </summary>
        public IList<IRevLine> Branches { get; private set; }

        /// <summary>
        /// Holds the highest tag version per branch. Branches without tags have no entry.
        /// </summary>
        public Dictionary<IRevLine, Version> LatestVersions { get; private set; }

        public ICommitInfo LatestCommit { get; private set; }

        public void AddGetBranchesStep(Process process)
        {
            process.AddStep("Retrieve branch lines", false, info =>
            {
                info.ReportMessage("Retrieving branch lines...");

                // Each step creates its own checkout, so the steps share no state and can run in
                // any order.
                var checkouts = this.localCheckoutFactory.TryCreate(this.project.FilePath);
                if (!checkouts.HasValue)
                {
                    throw new InvalidOperationException(
                        "An error occurred while retrieving version control information for the current project.");
                }

                // Only the repository is needed here, so the checkout's branch line is discarded.
                var (repository, _) = checkouts.Value;
                var branches = this.versionControlConnector.GetBranches(repository);

                var mainBranch = this.branchLineManager.GetMainLine(VersionControlSystem.Private);

                // Only the first element of each tuple returned by the connector is kept.
                Branches = new[] { mainBranch }.Concat(branches.Select(t => t.Item1)).ToList();
            });
        }

        public void AddGetLatestVersionsStep(Process process)
        {
            process.AddStep("Retrieve latest versions", false, info =>
            {
                info.ReportMessage("Retrieving latest versions...");

                var checkouts = this.localCheckoutFactory.TryCreate(this.project.FilePath);
                if (!checkouts.HasValue)
                {
                    throw new InvalidOperationException(
                        "An error occurred while retrieving version control information for the current project.");
                }

                var (repository, _) = checkouts.Value;
                var tags = this.versionControlConnector.GetTags(repository);

                var versions = new Dictionary<IRevLine, Version>();
                foreach (var tag in tags)
                {
                    // Keeps the highest version seen per branch, whatever the tag order. For
                    // example, tags (A,1.0), (A,2.0) and (B,0.5) give A mapped to 2.0 and B mapped
                    // to 0.5.
                    if (!versions.ContainsKey(tag.Branch) || tag.Version > versions[tag.Branch])
                    {
                        versions[tag.Branch] = tag.Version;
                    }
                }

                // The property is replaced in one assignment after the loop rather than filled
                // entry by entry.
                LatestVersions = versions;
            });
        }

        public void AddRetrieveLatestRevisionStep(Process process)
        {
            process.AddStep("Retrieve latest revision", false, info =>
            {
                info.ReportMessage("Retrieving latest revision...");

                var checkouts = this.localCheckoutFactory.TryCreate(this.project.FilePath);
                if (!checkouts.HasValue)
                {
                    throw new InvalidOperationException(
                        "An error occurred while retrieving version control information for the current project.");
                }

                // Unlike the other steps, this one uses the checkout's own branch line, so
                // LatestCommit is the last commit on that line.
                var (repository, branchLine) = checkouts.Value;
                LatestCommit = this.versionControlConnector.GetLastCommit(repository, branchLine);
            });
        }
    }
}
