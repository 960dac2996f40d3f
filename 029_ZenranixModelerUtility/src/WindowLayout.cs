/*
 * Holds a window's position, size and maximized flag, plus a dock layout string that the
 * constructor leaves null for callers to set.
 */
using System;

namespace Zenranix.Modeler.Utility
{
	public class WindowLayout
	{
		public WindowLayout(int left, int top, int width, int height, bool isMaximized)
		{
			Left = left;
			Top = top;
			Width = width;
			Height = height;
			IsMaximized = isMaximized;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool IsMaximized { get; set; }
		public String DockLayout { get; set; }
	}
}
