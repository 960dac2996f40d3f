/*
 * Declares the contract for marking a conflicted path as resolved, optionally removing the
 * conflict cache directory.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions.Git;

internal interface IGitMarkConflictAsResolvedAction
{
    Result Execute(string projectDirectory, string relativePath, bool removeConflictCacheDirectory);
}
