/*
 * Writes a layout document as a native module. The main and sidebar widgets are first converted to
 * plugin widgets and rendered to code strings. The module's import, image, instantiation and
 * enumeration sections follow, and the two regions are written last using those strings.
 */
using System.IO;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.PluginWidgets;

namespace Zenranix.Modeler.WebUI.Export.Native
{
	public class NativeLayoutWriter : NativeDocumentWriter<Zenranix.Modeler.WebUI.Forms.Documents.Layouts.Layout>
	{
		public NativeLayoutWriter(Zenranix.Modeler.WebUI.Forms.Documents.Layouts.Layout layout, string shortId, TextWriter writer)
			: base(layout, shortId, writer)
		{
		}

		public override void Write()
		{
			var content = document.Content;
			// Both regions' code is produced before anything is written and handed to WriteRegion
			// only after all the preceding sections.
			var widgetCode = WriteWidgetsToString(ToPluginWidgets(content.Widgets));
			var sidebarCode = WriteWidgetsToString(ToPluginWidgets(content.SidebarWidgets));
			
			WritePreamble();
			WriteDynamicPropertyImports();
			WriteWidgetImports();
			WriteStyleImports();
			WriteImages();
			WriteInstantiations();
			WriteEnumerationsRegistration();
			
			WriteRegion("mainContent", content.Widgets, widgetCode, true);
			WriteRegion("sidebar", content.SidebarWidgets, sidebarCode, true);
		}
	}
}
