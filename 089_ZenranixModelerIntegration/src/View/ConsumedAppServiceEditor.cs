/*
 * Provides the tabbed editor for a consumed app service. The constructor hands the service and its
 * name to the base editor, then initializes the editor with a spec built from the same service.
 * The tab title is taken from the stored service.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class ConsumedAppServiceEditor : UIFrameworkTabbedEditorControl
	{
		private readonly ConsumedAppService importedAppService;

		public ConsumedAppServiceEditor(ConsumedAppService importedAppService) : base(importedAppService, importedAppService.Name)
	    {
			   this.importedAppService = importedAppService;
			  var spec = new ConsumedAppServiceSpec(importedAppService);
			  Init(spec);
	    }

		public override string TabTitle
		{
			get
			{
				return TabbedControl.GetDocumentTabTitle(importedAppService);
			}
		}
	}
}
