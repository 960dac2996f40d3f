/*
 * Describes a 360-pixel-wide notification popup with a title, message, optional image, link
 * details and duration, which stays open when focus moves elsewhere. It is placed at the top-right
 * corner of the main window's client area, worked out on the UI thread, and GetTargetWorkingArea
 * finds the screen that holds that point.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Theming;

using Zenranix.Modeler.Core.View.Notifications;
using Zenranix.Modeler.Core.View;

namespace Zenranix.Modeler.Controls.Notifications
{
	public class NotificationViewModel : PopupViewModel
	{
		public override int Width { get { return 360; } }
		public override bool HideOnFocusLost { get { return false; } }

		public Image Image { get; set; }
		public string Title { get; }
		public string Message { get; }
		public UrlDetails UrlDetails { get; set; }
		public int? Duration { get; set; }

		public NotificationViewModel([NotNull] string title, [NotNull] string message)
		{
			// Title and message are both required; null or empty throws ArgumentException.
			if (string.IsNullOrEmpty(title))
				throw new ArgumentException("Value cannot be null or empty.", nameof(title));

			if (string.IsNullOrEmpty(message))
				throw new ArgumentException("Value cannot be null or empty.", nameof(message));

			Title = title;
			Message = message;
		}

		protected override Point GetDesiredLocation(Rectangle popupContentBoundingBox)
		{
			return Application.Instance.Invoke(() =>
			{
				var mainForm = Application.Instance.MainForm;

				if (mainForm == null)
				{
					throw new InvalidOperationException("Cannot detect application window");
				}

				// A minimized window uses its restore bounds, which give the normal-size
				// rectangle.
				var bounds = mainForm.WindowState == WindowState.Minimized ? mainForm.RestoreBounds : mainForm.Bounds;
				var windowBorderHeight = mainForm.WindowState == WindowState.Maximized ? 7 : 0; // Windows border hack
				// Outer height minus client height minus the border value. For example, outer 800,
				// client 760 and maximized border 7 give 33, so the popup's top sits 33 below the
				// window top and its right edge lines up with the window's right edge.
				var titleBarHeight = bounds.Size.Height - mainForm.ClientSize.Height - windowBorderHeight;
				var locationX = bounds.TopRight.X - Width;
				var locationY = bounds.TopRight.Y + titleBarHeight;

				return new Point(locationX, locationY);
			});
		}

		protected Rectangle GetTargetWorkingArea()
		{
			var location = GetDesiredLocation(Rectangle.Empty);
			// Returns an empty rectangle when no screen contains the desired location.
			var targetScreen = Screen.Screens.FirstOrDefault(s => s.Bounds.Contains(location));

			return targetScreen == null
				? Rectangle.Empty
				: new Rectangle(targetScreen.WorkingArea);
		}
	}
}
