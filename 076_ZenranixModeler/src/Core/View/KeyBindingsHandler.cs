using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View
{
    /// <summary>
    /// Passes the menus' suspend and resume requests to the actions that the main window gives in
    /// Init; before Init they do nothing.
    /// </summary>
    [Service]
    internal class KeyBindingsHandler : IKeyBindingsHandler
    {
        private Action<IReadOnlyList<Keys>> suspendInterferingKeyBindingsAction;
        private Action<IReadOnlyList<Keys>> resumeInterferingKeyBindingsAction;

        public void Init(
            Action<IReadOnlyList<Keys>> suspendInterferingKeyBindingsAction,
            Action<IReadOnlyList<Keys>> resumeInterferingKeyBindingsAction)
        {
            this.suspendInterferingKeyBindingsAction = suspendInterferingKeyBindingsAction;
            this.resumeInterferingKeyBindingsAction = resumeInterferingKeyBindingsAction;
        }

        public void SuspendInterferingKeyBindings(IReadOnlyList<Keys> bindings) => suspendInterferingKeyBindingsAction?.Invoke(bindings);

        public void ResumeInterferingKeyBindings(IReadOnlyList<Keys> bindings) => resumeInterferingKeyBindingsAction?.Invoke(bindings);
    }
}
