/*
 * Registers published OData service documents as an MEF-exported IDocumentType with a modal
 * editor. Editing bypasses the base Edit and calls ModelerGui.Instance.EditDocument with a factory
 * that opens the editor on the resources tab whenever a focus object is supplied.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration.View
{
	[Export(typeof(IDocumentType))]
	public class PublishedOdataServiceDocumentType : NamedDocumentType<PublishedOdataService>
	{
		public override string Name { get { return "Published OData service"; } }
		public override Image Icon { get { return Resources.published_odata_service; }}

		public override bool HasModalEditor { get { return true; } }
		public override string Category { get { return "Published services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PublishedOdataServiceIdentifier(module.Identifier, name);
		}

		/// <summary>
		/// Both overloads end here; resourcesTabSelected is forwarded to the view as the
		/// ResourcesTabSelected parameter.
		/// </summary>
		private Control CreateEditor(PublishedOdataService publishedOdataService, bool resourcesTabSelected)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("PublishedOdataService", publishedOdataService);
			viewParameters.AddParameter("ResourcesTabSelected", resourcesTabSelected);
			return (Control)ViewFactory.CreateView(ViewType.PublishedOdataServiceEditor, viewParameters);
		}

		protected override Control CreateEditor(PublishedOdataService publishedOdataService)
		{
			return CreateEditor(publishedOdataService, false);
		}

		/// <summary>
		/// isNew is ignored. For example, Edit(doc, someObject) builds the editor with
		/// resourcesTabSelected true, while Edit(doc) passes false. The cast inside the lambda runs
		/// only when the factory is invoked.
		/// </summary>
		public override void Edit(IDocument document, object focusObject = null, bool isNew = false)
		{
			ModelerGui.Instance.EditDocument(document, () => CreateEditor((PublishedOdataService) document, focusObject != null), focusObject);
		}
	}
}
