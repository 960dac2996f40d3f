/*
 * Registers an Eto style named SplitContainerStyle. Applied to a Splitter, it finds the
 * GridSplitter inside the native WPF Grid and gives it the themed GridSplitter style.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework.Windows
{
	[StylesInitializer]
	public static class SplitContainerStyling
	{
		public static void Init()
		{
			Eto.Style.Add<Eto.Forms.Splitter>("SplitContainerStyle", splitter =>
			{
				var wpfSplitter = (splitter.ToNative() as System.Windows.Controls.Grid).GetDescendantOfType<System.Windows.Controls.GridSplitter>();
				Styling.ApplyWpfStyle(wpfSplitter, "GridSplitter");
			});
		}
	}
}
