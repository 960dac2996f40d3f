/*
 * Declares a provider that may yield cloud deployment settings for a project and app, possibly
 * interactively, given a predicate over commit info. The settings it yields name a local branch, a
 * description and a new version.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Deployment.Cloud
{
    public interface IDeployToCloudSettingsProvider
    {
        Option<IDeployToCloudSettings> GetSettings(IProject project, IApp app, bool interactive, Func<ICommitInfo, bool> checkCommit);
    }

    public interface IDeployToCloudSettings
    {
        ILocalGitBranch Branch { get; }
        string Description { get; }
        MdaVersion NewVersion { get; }
    }
}
