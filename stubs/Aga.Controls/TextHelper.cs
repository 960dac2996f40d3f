// Stand-in for Aga.Controls (not served): text helpers and the Resources namespace callers import.
using System.Drawing;
using System.Windows.Forms;

namespace Aga.Controls
{
	public static class TextHelper
	{
		public static StringAlignment TranslateAligment(HorizontalAlignment alignment)
		{
			if (alignment == HorizontalAlignment.Left)
				return StringAlignment.Near;
			if (alignment == HorizontalAlignment.Right)
				return StringAlignment.Far;
			return StringAlignment.Center;
		}
	}
}

namespace Aga.Controls.Resources
{
	/// <summary>
	/// The library's resource holder; the stand-in ships no resources.
	/// </summary>
	public static class ResourceHelper
	{
	}
}
