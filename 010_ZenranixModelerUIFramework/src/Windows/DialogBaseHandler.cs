/*
 * Adapts an Eto WPF dialog to the dialog base: it centres on its owner, maps Ctrl+Enter to the
 * default button and hides its icon once loaded, while the idle methods queue work on the window's
 * dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using Eto.Forms;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Dialogs;
using System.Windows.Threading;
using Eto.Wpf.Drawing;

namespace Zenranix.Modeler.UIFramework.Windows
{
	public class DialogBaseHandler : DialogHandler, DialogBase.IDialogBaseHandler
	{
		public DialogBaseHandler()
		{
			Control.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			Control.PreviewKeyDown += OnPreviewKeyDown;
			Control.Loaded += OnLoaded;
		}

		public object GetNativeWindow(Eto.Forms.Window window)
		{
			return window.ToNative();
		}

		public void SetStartupLocation(IntPtr ownerHandle)
		{
			// A minimised or maximised owner makes the dialog centre on the screen instead.
			var isMaximized = Win32WindowInterop.IsMinOrMaximized(ownerHandle);
			Control.WindowStartupLocation = isMaximized ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
		}

		public void InvokeOnIdle(Action action)
		{
			Action invokeAction = () => {
				// This runs at idle, possibly after the dialog has closed, so a disposed widget or
				// a detached handler drops the action.
				if (!Widget.IsDisposed && Widget.Handler != null)
				{
					action();
				}
			};
			Control.Dispatcher.BeginInvoke(invokeAction, DispatcherPriority.ApplicationIdle);
		}

		public void BeginInvokeOnIdle(Action action)
		{
			// Queued like InvokeOnIdle; the caller does not wait for it.
			InvokeOnIdle(action);
		}

		public void SetMainMenu(MenuBar mainMenu)
		{
			Menu = mainMenu;
		}

		void OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// The modifiers must be exactly Control, so Ctrl+Shift+Enter passes through.
			if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Control)
			{
				if (e.Key == Key.Return)
				{
					// Without a default button nothing is clicked, yet the key is still marked
					// handled.
					DefaultButton?.PerformClick();
					e.Handled = true;
				}
			}
		}

		void OnLoaded(object sender, RoutedEventArgs e)
		{
			var hwnd = new WindowInteropHelper(Control).Handle;
			Win32WindowInterop.HideWindowIcon(hwnd);
		}
	}
}
