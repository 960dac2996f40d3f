/*
 * Supplies the web-editors folder under the modeler directory as the only default allowed
 * file-system path.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors;

namespace Zenranix.Modeler.WebEditors
{
	[Service]
	public class WebEditorsDefaultAllowedPathProvider : IFileSystemDefaultAllowedPathProvider
	{
		public string[] GetDefaultAllowedPaths()
		{
			return new[] {WebEditorsLocations.WebEditorsPath};
		}
	}
}
