/*
 * A Windows Forms host whose background is the theme's tabbed-editor color converted to a WPF
 * brush, and which marks background-erase messages as handled before passing every message to the
 * base procedure.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;
using Eto.Wpf;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Windows.MainWindow
{
    public partial class FocusTrackingWindowsFormsHost : WindowsFormsHost
    {
		private const int WM_ERASEBKGND = 0x0014;

		public FocusTrackingWindowsFormsHost()
        {
            InitializeComponent();
            Background = ((Eto.Drawing.Color)ColorScheme.Background.TabbedEditor).ToWpfBrush();
        }

		protected override IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (msg == WM_ERASEBKGND)
				handled = true;

			return base.WndProc(hWnd, msg, wParam, lParam, ref handled);
		}
	}
}
