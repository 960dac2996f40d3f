/*
 * Registers export mapping documents as an MEF-exported IDocumentType, supplying their display
 * strings, icon, category and identifiers, and building their non-modal editor through
 * ViewFactory. Editing a new document also opens an element form for it after the base editing
 * step.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.View
{
	[Export(typeof(IDocumentType))]
	public class ExportMappingDocumentType : NamedDocumentType<ExportMapping>
	{
		public override string Name { get { return "Export mapping"; } }
		public override string LowerName { get { return "export mapping"; } }
		public override Image Icon { get { return Resources.export_mapping; }}
		public override float Weight { get { return 5; } }
		public override string Category { get { return "Consumed services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ExportMappingIdentifier(module.Identifier, name);
		}
		
		public override bool HasModalEditor { get { return false; } }

		/// <summary>
		/// Runs the base edit first, then opens an ElementForm view only for a newly created
		/// document; the view returned by the factory is not kept here.
		/// </summary>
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

		protected override Control CreateEditor(ExportMapping exportMapping)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("MappingDocument", exportMapping);
			return (Control)ViewFactory.CreateView(ViewType.MappingDocumentEditor, viewParameters);
		}
	}
}
