/*
 * Wraps a DebuggerControl as tool-window content. The control is set once in the constructor and
 * exposed through the read-only Content property.
 */
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using JetBrains.Annotations;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Debugger
{
    internal class DebuggerViewModel : ViewModel, IToolWindowContentViewModel
    {
        public DebuggerViewModel([NotNull] DebuggerControl debuggerControl)
        {
            Content = debuggerControl;
        }

        [NotNull]
        public IDockableWindowContent Content { get; }
    }
}
