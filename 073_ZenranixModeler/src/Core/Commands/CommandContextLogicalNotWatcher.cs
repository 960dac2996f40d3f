/*
 * Inverts another watcher's result on every read and forwards each of its change notifications
 * unchanged.
 */
namespace Zenranix.Modeler.Core.Commands
{
    public sealed class CommandContextLogicalNotWatcher : CommandContextWatcher
    {
        private readonly CommandContextWatcher inner;

        public override bool Match => !inner.Match;

        public CommandContextLogicalNotWatcher(CommandContextWatcher inner)
        {
            this.inner = inner;
            inner.ContextChanged += RaiseContextChanged;
        }
    }
}
