/*
 * Finds a visual-tree descendant of a given type, checking direct children before searching
 * deeper; null input or no match yields null.
 */
using System.Windows;
using System.Windows.Media;

namespace Zenranix.Modeler.Controls.Windows
{
	public static class WpfExtensions
	{
		public static T GetDescendantOfType<T>(this DependencyObject control) where T : DependencyObject
		{
			if (control == null)
				return null;

			var childrenCount = VisualTreeHelper.GetChildrenCount(control);

			for (var i = 0; i < childrenCount; i++)
				if (VisualTreeHelper.GetChild(control, i) is T tChild)
					return tChild;

			// Deeper levels are searched depth-first, so a deep match under the first child beats
			// a shallower one under a later child.
			for (var i = 0; i < childrenCount; i++)
			{
				var tChild = GetDescendantOfType<T>(VisualTreeHelper.GetChild(control, i));
				if (tChild != null)
					return tChild;
			}

			return null;
		}
	}
}
