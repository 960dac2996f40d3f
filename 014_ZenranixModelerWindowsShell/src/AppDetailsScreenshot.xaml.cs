/*
 * Shows a screenshot thumbnail and, on click, opens the same image in a modal popup placed
 * relative to the store window's center.
 */
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Input;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class AppDetailsScreenshot : UserControl
	{
		private readonly AppStoreGuiManager guiManager;
		private readonly MxScreenshot screenshot;

		public AppDetailsScreenshot(AppStoreGuiManager guiManager, MxScreenshot screenshot)
		{
			InitializeComponent();

			this.guiManager = guiManager;
			this.screenshot = screenshot;

			imgImage.Source = screenshot.Image;
		}

		private void imgLogo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			ImagePopup imgPopup = new ImagePopup(screenshot.Image);
			Point center = RectangleUtil.GetMiddlePoint(guiManager.AppStoreContainer.WindowBounds);
			// Offsets 300 left and up from the center, so center (800, 500) gives Left 500 and Top
			// 200.
			imgPopup.Left = center.X - 300;
			imgPopup.Top = center.Y - 300;
			WpfUtil.ShowDialog(Dialogs.MainForm, imgPopup);
		}

	}
}
