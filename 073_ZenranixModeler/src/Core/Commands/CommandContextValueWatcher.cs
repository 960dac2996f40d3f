/*
 * Turns a value source and a predicate into a watcher. Each value change raises ContextChanged,
 * and Match applies the predicate to the source's current Value when read, not to the value passed
 * with the event.
 */
using System;

namespace Zenranix.Modeler.Core.Commands
{
    public class CommandContextValueWatcher<T> : CommandContextWatcher
    {
        private readonly ICommandContextValue<T> value;
        private readonly Func<T, bool> predicate;

        public override bool Match => predicate(value.Value);

        public CommandContextValueWatcher(ICommandContextValue<T> value, Func<T, bool> predicate)
        {
            this.value = value;
            this.predicate = predicate;

            value.ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(T _)
        {
            RaiseContextChanged();
        }
    }
}
