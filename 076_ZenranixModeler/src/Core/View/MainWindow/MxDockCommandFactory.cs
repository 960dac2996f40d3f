/*
 * Builds dock commands, giving each one the GUI thread executor held by the factory together with
 * the caller's action and optional can-execute predicate. The non-generic overload serves
 * parameterless actions, and the generic one serves actions that take a typed parameter.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Service]
    internal class MxDockCommandFactory : IMxDockCommandFactory
    {
        private readonly IGuiThreadExecutor guiThreadExecutor;

        public MxDockCommandFactory(IGuiThreadExecutor guiThreadExecutor)
        {
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public MxDockCommand Create([NotNull] Action action, Func<bool> canExecute = null)
        {
            return new MxDockCommand(action, canExecute, guiThreadExecutor);
        }

        public MxDockCommand<T> Create<T>(Action<T> action, Func<bool> canExecute = null)
        {
            return new MxDockCommand<T>(action, canExecute, guiThreadExecutor);
        }
    }
}
