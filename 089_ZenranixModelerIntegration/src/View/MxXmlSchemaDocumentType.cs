/*
 * Registers XML schema documents as an MEF-exported IDocumentType with a modal editor that is also
 * opened for new documents, and records the most recently constructed instance in Instance.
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
	public class MxXmlSchemaDocumentType : NamedDocumentType<MxXmlSchema>
	{
		/// <summary>
		/// Stays null until the constructor runs; a second construction would replace the stored
		/// instance.
		/// </summary>
		public static MxXmlSchemaDocumentType Instance { get; private set; }
		private MxXmlSchemaDocumentType() { Instance = this; }

		public override string Name { get { return "XML schema"; } }
		public override string LowerName { get { return "XML schema"; } }
		public override Image Icon { get { return Resources.xml_schema; }}
		public override float Weight { get { return 7; } }
		public override string Category { get { return "Consumed services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new XmlSchemaIdentifier(module.Identifier, name);
		}

		public override bool EditNewDocument { get { return true; } }
		
		public override bool HasModalEditor { get { return true; } }
		
		/// <summary>
		/// Hands the schema to the XmlSchemaEditor view under the MxXmlSchema key and casts the
		/// result to a WinForms control.
		/// </summary>
		protected override Control CreateEditor(MxXmlSchema mxXmlSchema)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("MxXmlSchema", mxXmlSchema);
			return (Control)ViewFactory.CreateView(ViewType.XmlSchemaEditor, viewParameters);
		}
	}
}
