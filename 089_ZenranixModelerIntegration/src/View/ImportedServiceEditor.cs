using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Integration.View
{
	public class ImportedServiceEditor : UIFrameworkTabbedEditorControl
	{
		#region Fields    
		private readonly ConsumedAppService importedAppService;
		#endregion
		
		#region Constructors    
		/// <summary>
		/// Initializes a new instance of the <see cref="ImportedServiceEditor"/> class.
		/// </summary>
		/// <param name="importedAppService">The imported app service.</param>
		public ImportedServiceEditor(ConsumedAppService importedAppService) : base(importedAppService, importedAppService.Name)
		{
			this.importedAppService = importedAppService;

			// The spec supplies the tabbed content for this editor; Init must run after the field
			// is set.
			ConsumedAppServiceSpec spec = new ConsumedAppServiceSpec(this.importedAppService);
			Init(spec);
		}
		#endregion
		
		#region Properties    
		/// <summary>
		/// Gets the tab title.
		/// </summary>
		/// <value>
		/// The tab title.
		/// </value>
		public override string TabTitle
		{
			get 
			{
				// The tab title is computed each time from the current service, so renames show
				// up.
				return GetDocumentTabTitle(this.importedAppService);
			}
		}
		#endregion
    
    }
}
