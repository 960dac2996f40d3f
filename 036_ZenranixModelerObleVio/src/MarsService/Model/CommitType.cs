/*
 * Commit choices: commit, commit without events, or no commit.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum CommitType
    {
        Yes,
        YesWithoutEvents,
        No
    }
}
