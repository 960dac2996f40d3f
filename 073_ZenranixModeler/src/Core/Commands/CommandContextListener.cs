/*
 * Base class that lets command context sources tell subscribers, through a parameterless event,
 * that their state may have changed.
 */
using System;

namespace Zenranix.Modeler.Core.Commands
{
    public abstract class CommandContextListener : ICommandContextListener
    {
        public event Action ContextChanged;

        protected void RaiseContextChanged()
        {
            ContextChanged?.Invoke();
        }
    }
}
