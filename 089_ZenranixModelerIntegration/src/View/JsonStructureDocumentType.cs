/*
 * Registers JSON structure documents as an MEF-exported IDocumentType with a modal editor, which
 * is also opened for new documents. ViewFactory builds that editor as a JsonStructureEditor view.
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
	public class JsonStructureDocumentType : NamedDocumentType<JsonStructure>
	{
		private JsonStructureDocumentType() { }

		public override string Name { get { return "JSON structure"; } }
		/// <summary>
		/// Unlike the other types here, the lower-case name keeps the acronym in capitals, so it is
		/// identical to Name.
		/// </summary>
		public override string LowerName { get { return "JSON structure"; } }
		public override bool Visible { get { return true; } }
		public override Image Icon { get { return Resources.json_structure; }}
		public override float Weight { get { return 7; } }
		public override string Category { get { return "Consumed services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new JsonStructureIdentifier(module.Identifier, name);
		}

		public override bool EditNewDocument { get { return true; } }
		
		public override bool HasModalEditor { get { return true; } }
		
		/// <summary>
		/// The structure is passed under the JsonStructure key; the cast to Control throws
		/// InvalidCastException if the view is not a control.
		/// </summary>
		protected override Control CreateEditor(JsonStructure jsonStructure)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("JsonStructure", jsonStructure);
			return (Control)ViewFactory.CreateView(ViewType.JsonStructureEditor, viewParameters);
		}
	}
}
