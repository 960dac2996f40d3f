using Zenranix.Modeler.Theming;

namespace Zenranix.VersionSelector.Properties
{
	/// <summary>
	/// The program's resources: its window icon, made from the theme's Zenranix service icon.
	/// </summary>
	internal static class Resources
	{
		internal static System.Drawing.Icon Zenranix => Icons.ServiceIconZenranix.ToSystemIcon();
	}
}
