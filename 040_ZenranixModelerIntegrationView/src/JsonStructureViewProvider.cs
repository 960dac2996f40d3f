/*
 * Registers, as a service, the view provider for JSON structure documents. It supplies the JSON
 * icons, declares a modal editor, and builds that editor by wrapping a new JsonStructureEditor for
 * the document in a ModalPropertiesEditorControl.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Drawing;

namespace Zenranix.Modeler.Integration.View
{
	[Service]
	internal class JsonStructureViewProvider : DocumentViewProviderBase<JsonStructure>
	{
		public override Eto.Drawing.Image EtoIcon => EtoIcons.Json;
		public override System.Drawing.Image Icon => Icons.Json;
		public override bool HasModalEditor => true;
		protected override ModalEditorControl CreateModalEditor(JsonStructure document, FocusInfo focusInfo, bool isNew = false)
		{
			return new ModalPropertiesEditorControl(document, new JsonStructureEditor(document));
		}

	}
}
