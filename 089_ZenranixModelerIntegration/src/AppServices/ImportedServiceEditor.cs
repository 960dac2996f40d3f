/*
 * Tabbed editor for one consumed app service: it builds a ConsumedAppServiceSpec from the service,
 * hands it to Init, and reads the tab title from that service on every access.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
	public class ImportedServiceEditor : UIFrameworkTabbedEditorControl
	{
		private readonly ConsumedAppService importedAppService;

		public ImportedServiceEditor(ConsumedAppService importedAppService)
			: base(importedAppService, importedAppService.Name)
		{
			this.importedAppService = importedAppService;
			ConsumedAppServiceSpec spec = new ConsumedAppServiceSpec(importedAppService);
			Init(spec);
		}

		public override string TabTitle
		{
			get { return TabbedControl.GetDocumentTabTitle(importedAppService); }
		}
	}
}
