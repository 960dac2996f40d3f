/*
 * Holds a value that subclasses publish and that watchers can be built on. Value stays default(T)
 * until the first RaiseValueChanged, which stores the value before notifying.
 */
using System;

namespace Zenranix.Modeler.Core.Commands
{
    public abstract class CommandContextValue<T> : ICommandContextValue<T>
    {
        public T Value { get; private set; }

        public event Action<T> ValueChanged;

        public CommandContextValueWatcher<T> Watch(Func<T, bool> predicate)
        {
            return new(this, predicate);
        }

        protected void RaiseValueChanged(T value)
        {
            Value = value;
            ValueChanged?.Invoke(value);
        }
    }
}
