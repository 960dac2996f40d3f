/*
 * Commit choice for an action: commit, commit without events, or do not commit.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;

public enum CommitEnum
{
    Yes,
    YesWithoutEvents,
    No
}
