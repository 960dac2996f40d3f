using System.IO;
using System.Linq;
using System.Reflection;

namespace Zenranix.Modeler.Utility
{
    [Service]
	public class ResourceManager : IResourceManager
	{
		/// <summary>
		/// Matches the first manifest name ending with the name, after turning slashes into dots,
		/// ignoring case; returns null when none matches.
		/// </summary>
		public Stream GetResourceStreamByName(string name, Assembly assembly)
		{
			var pathParts = assembly.GetManifestResourceNames();
			var resourceName = name.Replace("/", ".").ToLower();
			
			// strip the start; sometimes, a namespace of a resource in the Icons.dll is "MyIcons.UpArrow; passing UpArrow does not work
			var fullPath = pathParts.FirstOrDefault(p => p.ToLower().EndsWith(resourceName));
			if (string.IsNullOrEmpty(fullPath) || assembly.GetManifestResourceInfo(fullPath) == null)
				return null;

			return assembly.GetManifestResourceStream(fullPath);
		}
	}
}
