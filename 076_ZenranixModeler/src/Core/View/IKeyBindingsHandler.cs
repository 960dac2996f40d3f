using System.Collections.Generic;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View
{
    /// <summary>
    /// Handles suspending / resuming <see cref="KeyBinding" />s. <see cref="KeyBinding" />s by default take over key
    /// events from other controls. This inteferes with some backup behaviors, such as executing Ctrl+C and Ctrl+V as
    /// backup copy/paste behavior of the editor.
    ///
    /// This class isolates this problem.
    /// </summary>
    public interface IKeyBindingsHandler
    {
        /// <summary>
        /// Receives the actions that suspend and resume key bindings for a list of keys. The two
        /// methods below take the same kind of list, so Init is expected to run first.
        /// </summary>
        void Init(
            System.Action<IReadOnlyList<Keys>> suspendInterferingKeyBindingsAction,
            System.Action<IReadOnlyList<Keys>> resumeInterferingKeyBindingsAction);
        /// <summary>
        /// Suspend the specified <see cref="KeyBinding"/>s, if they exists in the menus. If not, this method is a no-op.
        /// </summary>
        void SuspendInterferingKeyBindings(IReadOnlyList<Keys> bindings);

        /// <summary>
        /// Resume the specified <see cref="KeyBinding"/>s, if they exists in the menus and where suspended previously.
        /// If not, this method is a no-op.
        /// </summary>
        void ResumeInterferingKeyBindings(IReadOnlyList<Keys> bindings);
    }
}
