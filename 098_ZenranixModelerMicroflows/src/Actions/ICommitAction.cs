/*
 * Exposes an action's commit choice as a read-only CommitEnum value.
 */
namespace Zenranix.Modeler.Microflows.Actions {
    public interface ICommitAction {
        CommitEnum Commit { get; }
    }
}
