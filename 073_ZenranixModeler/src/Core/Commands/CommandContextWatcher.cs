/*
 * Abstract yes/no watcher whose !, & and | operators compose conditions. For example, a & !b
 * builds an And watcher over a and a Not watcher over b. With no true/false operators defined, &&
 * and || do not compile on these.
 */
namespace Zenranix.Modeler.Core.Commands
{
    public abstract class CommandContextWatcher : CommandContextListener, ICommandContextWatcher
    {
        public abstract bool Match { get; }

        public static CommandContextWatcher operator !(CommandContextWatcher watcher)
        {
            return new CommandContextLogicalNotWatcher(watcher);
        }

        public static CommandContextWatcher operator &(CommandContextWatcher lhs, CommandContextWatcher rhs)
        {
            return new CommandContextLogicalAndWatcher(lhs, rhs);
        }

        public static CommandContextWatcher operator |(CommandContextWatcher lhs, CommandContextWatcher rhs)
        {
            return new CommandContextLogicalOrWatcher(lhs, rhs);
        }
    }
}
