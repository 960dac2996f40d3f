using System;
using System.Runtime.InteropServices;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Windows;

namespace Zenranix.Modeler.Controls.Dialogs
{
    /// <summary>
    /// Base dialog whose idle invocation, startup placement and menu come from a handler
    /// implementing IDialogBaseHandler.
    /// </summary>
    [Handler(typeof(IDialogBaseHandler))]
    public abstract class DialogBase : Dialog, IWindowProperties
    {
        public abstract bool CanBeOwner { get; }

        public abstract bool SendAnalyticsEventOnOpen { get; }

        private IDialogBaseHandler Handler => (IDialogBaseHandler)base.Handler;

        protected void InvokeOnIdle(Action action)
        {
            Handler.InvokeOnIdle(action);
        }

        protected void BeginInvokeOnIdle(Action action)
        {
            Handler.BeginInvokeOnIdle(action);
        }

        /// <remarks>
        /// Don't use this; it was needed in the past for support of legacy WinForms UI components.
        /// </remarks>
        [Obsolete("Don't use this; it was needed in the past for support of legacy WinForms UI components.")]
        public void SetStartupLocation(IntPtr ownerHandle) => Handler.SetStartupLocation(ownerHandle);

        /// <remarks>
        /// Don't use this; it was needed in the past for support of legacy WinForms UI components.
        /// </remarks>
        [Obsolete("Don't use this; it was needed in the past for support of legacy WinForms UI components.")]
        public object GetNativeWindow() => Handler.GetNativeWindow(this);

        /// <remarks>
        /// Eto.Dialog doesn't draw its own window edges, meaning the main menu won't have a container with the right width.
        /// This happens without this call (even with resizable dialogs that support maximization), resulting in the menu not fitting.
        /// </remarks>
        public void SetAppMenu(IAppMenuFactory appMenuFactory)
        {
            // On Windows this returns early without setting a menu; on other platforms the handler
            // sets the created menu as the main menu.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return;

            // Each call creates a new menu through the factory, passing true.
            Handler.SetMainMenu(appMenuFactory.Create(true));
        }

        #region Handler
        /// <summary>
        /// The handler contract that platform backends must implement for DialogBase features.
        /// </summary>
        public interface IDialogBaseHandler : Dialog.IHandler
        {
            object GetNativeWindow(Window window);
            void InvokeOnIdle(Action action);
            void BeginInvokeOnIdle(Action action);
            void SetStartupLocation(IntPtr ownerHandle);
            void SetMainMenu(MenuBar mainMenu);
        }
        #endregion
    }
}
