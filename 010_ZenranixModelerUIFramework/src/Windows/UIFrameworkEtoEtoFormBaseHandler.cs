/*
 * Extends the dialog handler for Eto forms so that Ctrl+Enter clicks the default button.
 * InvokeOnIdle queues an action on the WPF dispatcher at ApplicationIdle priority.
 */
using System;
using System.Windows.Input;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.UIFramework.Windows
{
	[PlatformHandler(typeof(UIFrameworkEtoFormBase.IUIFrameworkEtoFormBaseHandler))]
	public class UIFrameworkEtoEtoFormBaseHandler : DialogBaseHandler, UIFrameworkEtoFormBase.IUIFrameworkEtoFormBaseHandler
	{
		public UIFrameworkEtoEtoFormBaseHandler()
		{
			Control.PreviewKeyDown += OnPreviewKeyDown;
		}

		public void InvokeOnIdle(Action action)
		{
			Action actionWrapper = () =>
			{
				// The action runs later, when the widget may already be disposed, so it is skipped
				// then.
				if (Widget.IsDisposed || Widget.Handler == null)
				{
					return;
				}

				action();
			};
			this.Control.Dispatcher.BeginInvoke(actionWrapper, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Modifiers must be exactly Control, so Ctrl+Shift+Enter is not caught.
			if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Return)
			{
				DefaultButton?.PerformClick();
				e.Handled = true;
			}
		}
	}
}
