/*
 * Requests run through LibGit2Sharp report that they can always execute, so the fallback chain
 * never filters them out.
 */
namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests
{
    internal abstract class LibGitActionRequest<T> : GitActionRequest<T>
    {
        public override bool CanExecute => true;
    }
}
