using System.IO;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
	/// <summary>
	/// Reads a widget's page editor modules out of its package archive: the preview module
	/// ({widget}.editorPreview.js) and the configuration module ({widget}.editorConfig.js), named
	/// after the widget file as the widgets builder leaves them out of the deployment.
	/// </summary>
	internal static class WidgetPackageUtil
	{
		public static string GetPreviewModuleContent(CustomWidgetType type, ZipFile zipFile) =>
			GetModuleContent(type, zipFile, "editorPreview.js");

		public static string GetConfigurationModuleContent(CustomWidgetType type, ZipFile zipFile) =>
			GetModuleContent(type, zipFile, "editorConfig.js");

		/// <summary>
		/// The entry is matched by the end of its path, wherever it sits in the archive; a widget
		/// without the module gives null.
		/// </summary>
		private static string GetModuleContent(CustomWidgetType type, ZipFile zipFile, string suffix)
		{
			var moduleFileName = Path.GetFileNameWithoutExtension(type.WidgetFileName) + "." + suffix;
			var entry = zipFile.Entries.FirstOrDefault(e => !e.IsDirectory && e.FileName.EndsWith(moduleFileName));
			if (entry == null)
			{
				return null;
			}

			using (var reader = new StreamReader(entry.OpenReader()))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
