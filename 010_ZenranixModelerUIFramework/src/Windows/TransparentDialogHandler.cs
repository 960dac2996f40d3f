using Eto.Wpf.Forms;
using static Eto.Forms.WpfHelpers;
using static Zenranix.Modeler.Controls.Dialogs.TransparentDialog;
using System.Windows;
using System.Windows.Forms.Integration;

namespace Zenranix.Modeler.UIFramework.Windows
{
	class TransparentDialogHandler : DialogHandler, ITransparentDialogHandler
	{
		class TransparentWindow : System.Windows.Window
		{
			public TransparentWindow()
			{
				WindowStyle = WindowStyle.None;
				// WPF requires WindowStyle None whenever AllowsTransparency is true, so the chrome
				// is removed first.
				AllowsTransparency = true;
			}
		}

		public TransparentDialogHandler() : base(new TransparentWindow())
		{
			// Lets WinForms-hosted content inside this WPF window receive keyboard input while
			// shown.
			ElementHost.EnableModelessKeyboardInterop(Control);
		}

		/// <summary>
		/// Whether the window takes the focus when it is shown.
		/// </summary>
		public bool FocusOnShow
		{
			get => Control.ShowActivated;
			set => Control.ShowActivated = value;
		}

		public object GetNativeWindow(Eto.Forms.Window window)
		{
			return window.ToNative();
		}

		public void SetStartupLocation(System.IntPtr ownerHandle)
		{
			// A minimised or maximised owner centres the window on the screen instead.
			Control.WindowStartupLocation = Zenranix.Modeler.Utility.Win32WindowInterop.IsMinOrMaximized(ownerHandle)
				? WindowStartupLocation.CenterScreen
				: WindowStartupLocation.CenterOwner;
		}

		public void InvokeOnIdle(System.Action action)
		{
			System.Action invokeAction = () =>
			{
				// The window may be closed before idle arrives; skip the action then.
				if (!Widget.IsDisposed && Widget.Handler != null)
				{
					action();
				}
			};
			Control.Dispatcher.BeginInvoke(invokeAction, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
		}

		public void BeginInvokeOnIdle(System.Action action)
		{
			InvokeOnIdle(action);
		}

		public void SetMainMenu(Eto.Forms.MenuBar mainMenu)
		{
			Menu = mainMenu;
		}
	}
}
