using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// Where a WinForms dialog first opens: centred on its owner (on the screen when it has none or the
	/// owner is minimised), its height counted at most maxHeight when that is set, and kept inside the
	/// working area of the screen it lands on.
	/// </summary>
	public static class WindowLocationProvider
	{
		public static Point GetInitialLocation(Form form, int width, int height, int maxHeight)
		{
			if (maxHeight > 0 && height > maxHeight)
				height = maxHeight;
			var owner = form.Owner;
			Rectangle area;
			if (owner != null && owner.Visible && owner.WindowState != FormWindowState.Minimized)
				area = owner.Bounds;
			else
				area = Screen.FromControl(form).WorkingArea;
			var location = new Point(area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2);
			var workingArea = Screen.FromRectangle(new Rectangle(location, new Size(width, height))).WorkingArea;
			if (location.X + width > workingArea.Right)
				location.X = workingArea.Right - width;
			if (location.Y + height > workingArea.Bottom)
				location.Y = workingArea.Bottom - height;
			if (location.X < workingArea.Left)
				location.X = workingArea.Left;
			if (location.Y < workingArea.Top)
				location.Y = workingArea.Top;
			return location;
		}
	}
}
