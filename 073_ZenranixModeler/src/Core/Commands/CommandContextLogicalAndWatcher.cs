/*
 * Matches only when both wrapped watchers match, evaluating them afresh on each read of Match. A
 * change from either child is forwarded, even when the combined result stays the same.
 */
namespace Zenranix.Modeler.Core.Commands
{
    public sealed class CommandContextLogicalAndWatcher : CommandContextWatcher
    {
        private readonly CommandContextWatcher lhs;
        private readonly CommandContextWatcher rhs;

        public override bool Match => lhs.Match && rhs.Match;

        public CommandContextLogicalAndWatcher(CommandContextWatcher lhs, CommandContextWatcher rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;

            lhs.ContextChanged += RaiseContextChanged;
            rhs.ContextChanged += RaiseContextChanged;
        }
    }
}
