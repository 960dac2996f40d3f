/*
 * True only when the context stores a Blobless clone type under the version-control key; a missing
 * entry gives false.
 */
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.VersionControl.Git.Extensions;

public static class RootContextExtensions
{
    public static bool IsBloblessRepository(this IRootContext context) =>
        context.TryGet("version-control.clone-type", out GitRepositoryCloneType cloneType) && cloneType == GitRepositoryCloneType.Blobless;
}
