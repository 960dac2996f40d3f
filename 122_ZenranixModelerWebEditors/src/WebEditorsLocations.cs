using System.IO;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebEditors
{
	/// <summary>
	/// Path to web editors.
	/// </summary>
	public static class WebEditorsLocations
	{
		/// <summary>
		/// Folder under the modeler directory that holds the web editor files.
		/// </summary>
		public static string WebEditorsPath => Path.Combine(Locations.ModelerDir, "web-editors");
	}
}
