/*
 * Marked NotInjectable, this narrow interface covers three repository calls: disk changes, fetch
 * and branch checkout. Each returns a VersionControlError on failure, and
 * IGitCliRepositoryProvider extends it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Git.Services;

[NotInjectable]
public interface IGitRepositoryFallbackProvider
{
    Result<IList<FileChange>, VersionControlError> GetChangesOnDisk(string workingDirectory);

    Result<Nothing, VersionControlError> Fetch(string workingDirectory, string remoteName, string remoteUrl, List<string> fetchRefSpecs, bool isAutoFetch);

    Result<Nothing, VersionControlError> Checkout(string workingDirectory, string branchSpec);
}
