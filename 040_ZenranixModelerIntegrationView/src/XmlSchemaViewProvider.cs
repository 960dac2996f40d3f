/*
 * Registers the view provider for MxXmlSchema documents, giving them the XML icons and opening
 * them only in a modal editor.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View
{
	[Service]
	class XmlSchemaViewProvider : DocumentViewProviderBase<MxXmlSchema>
	{
		public override Image EtoIcon => Theming.EtoIcons.XML;

		public override System.Drawing.Image Icon => Theming.Icons.XML;

		public override bool HasModalEditor => true;

		protected override ModalEditorControl CreateModalEditor(MxXmlSchema document, FocusInfo focusInfo, bool isNew = false)
		{
			// Wraps XmlSchemaEditor in a properties editor control whose width of 840 is scaled
			// for the display's DPI.
			return new ModalPropertiesEditorControl(document, new XmlSchemaEditor(document)) {Width = Theming.DpiUtil.DpiAware(840)}; 
		}
	}
}
