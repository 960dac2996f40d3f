/*
 * Marks the project file as conflicted on the state before saving the conflicting files. The flag
 * passed to the save is true when no merge marker exists in the project directory, and the save
 * result is returned unchanged.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Actions;

namespace Zenranix.Modeler.VersionControl.Git.ConflictState;

internal static class ConflictStateExtension
{
    public static Result<Nothing, VersionControlError> SetProjectFileConflictedAndSaveConflictingMprs(
        this ICheckConflictState state, IMergeMarkerService mergeMarkerService,
        IGitSaveConflictingMprsAction gitSaveConflictingMprsAction)
    {
        state.SetIsProjectFileConflicted(true);
        return gitSaveConflictingMprsAction.SaveConflictingMprFiles(state, !mergeMarkerService.MarkerExists(state.ProjectDirectory));
    }
}
