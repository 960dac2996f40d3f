using System;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    /// <summary>
    /// Platform specific unhandled exception handler. You can use the whole class or its <see cref="IHandler"/> and <see cref="CallbackWrapper"/>.
    /// </summary>
    [Handler(typeof(IHandler))]
    public class PlatformExceptionHandler : Widget
    {
        /// <summary>
        /// The cast relies on the Handler attribute registering an IHandler implementation for this
        /// widget.
        /// </summary>
        private new IHandler Handler => (IHandler)base.Handler;

        /// <summary>
        /// Forwards the callback to the platform handler, which hooks that platform's
        /// unhandled-exception mechanism.
        /// </summary>
        public void Init(Action<Exception> handler)
        {
            Handler.Init(handler);
        }

        /// <summary>
        /// Platform specific handler interface. See <see cref="ApplicationHandler{T}"/> for more info.
        /// </summary>
        public interface IHandler : Widget.IHandler
        {
            /// <summary>
            /// Handles the specific platforms unhandled exception handler hook.
            /// </summary>
            /// <param name="handler">Handler.</param>
            void Init(Action<Exception> handler);
        }
    }
}
