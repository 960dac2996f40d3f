/*
 * File manager mode, upload, download or Both, registered with a ModelEnum attribute.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers
{
	[ModelEnum(Namespaces.Forms, "FileManagerType")]
	public enum FileManagerType
	{
		Upload,
		Download,
		Both
	}
}
