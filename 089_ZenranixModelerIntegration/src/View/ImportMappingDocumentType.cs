/*
 * Describes import mapping documents to the modeler as an MEF-exported IDocumentType and exposes
 * the most recently constructed instance through Instance. Its editing flow matches the export
 * mapping type: new documents get an ElementForm view after the base edit, and the editor is the
 * same MappingDocumentEditor view keyed by MappingDocument.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.View
{
	[Export(typeof(IDocumentType))]
	public class ImportMappingDocumentType : NamedDocumentType<ImportMapping>
	{
		/// <summary>
		/// Null until the constructor has run; if more than one instance is built, the last one
		/// wins.
		/// </summary>
		public static ImportMappingDocumentType Instance { get; private set; }
		private ImportMappingDocumentType() { Instance = this; }

		public override string Name { get { return "Import mapping"; } }
		public override string LowerName { get { return "import mapping"; } }
		public override Image Icon { get { return Resources.import_mapping; }}
		public override float Weight { get { return 6; } }
		public override string Category { get { return "Consumed services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ImportMappingIdentifier(module.Identifier, name);
		}
	
		public override bool HasModalEditor { get { return false; } }

		public override void Edit(IDocument document, object focusObject = null, bool isNew = false)
		{
			base.Edit(document, focusObject, isNew);
			if (isNew)
			{
				ViewParameters viewParameters = new ViewParameters();
				viewParameters.AddParameter("MappingDocument", document);
				ViewFactory.CreateView(ViewType.ElementForm, viewParameters);
			}
		}

		/// <summary>
		/// The cast to Control throws InvalidCastException if the view factory returns something
		/// that is not a WinForms control.
		/// </summary>
		protected override Control CreateEditor(ImportMapping importMapping)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("MappingDocument", importMapping);
			return (Control)ViewFactory.CreateView(ViewType.MappingDocumentEditor, viewParameters);
		}
	}
}
