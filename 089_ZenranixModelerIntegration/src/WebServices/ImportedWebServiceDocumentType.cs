/*
 * Exports the consumed web service document type for composition and supplies its display name,
 * icon, weight, category, identifier creation and modal editor. The Find documents list gets two
 * extra columns, target namespace and service names, both empty for documents without an imported
 * description.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
	using System.ComponentModel.Composition;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Utility;

	[Export(typeof(IDocumentType))]
	public class ImportedWebServiceDocumentType : NamedDocumentType<ImportedWebService>
	{
		/// <summary>
		/// Set when composition creates the instance through the private constructor; null before
		/// that happens.
		/// </summary>
		public static ImportedWebServiceDocumentType Instance { get; private set; }

		private ImportedWebServiceDocumentType()
		{
			Instance = this;
		}

		public override string Name
		{
			get { return "Consumed web service"; }
		}

		public override Image Icon
		{
			get { return Resources.ImportedWebService; }
		}

		public override float Weight
		{
			get { return 3; }
		}

		public override string Category
		{
			get { return "Integration"; }
		}

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ImportedWebServiceIdentifier(module.Identifier, name);
		}

		public override bool EditNewDocument
		{
			get { return true; }
		}

		public override bool HasModalEditor
		{
			get { return true; }
		}

		protected override Control CreateEditor(ImportedWebService publishedWebService)
		{
			// The service editor is hosted in a modal properties control fixed at 800 pixels wide.
			return new ModalPropertiesEditorControl(publishedWebService, new ImportedWebServiceEditor(publishedWebService)) { Width = 800};
		}

		protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<ImportedWebService> collector)
		{
			base.CollectFindDocumentColumns(collector);
			collector
				.Column("Target namespace", i => i.Description == null ? "" : i.Description.TargetNamespace)
				.Column("Services", i => i.Description == null ? "" : i.Description.Services.Select(s => s.Name).CommaSeparated());
		}
	}
}
