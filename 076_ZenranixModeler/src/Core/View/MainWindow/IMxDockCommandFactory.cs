/*
 * Builds dock commands from an action, either plain or typed, with an optional can-execute check
 * that may be null.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public interface IMxDockCommandFactory
    {
        MxDockCommand Create([NotNull] Action action, Func<bool>? canExecute = null);
        MxDockCommand<T> Create<T>([NotNull] Action<T> action, Func<bool>? canExecute = null);
    }
}
