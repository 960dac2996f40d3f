using Eto.Wpf.Forms;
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
	}
}
