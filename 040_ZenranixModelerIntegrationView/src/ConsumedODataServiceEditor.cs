/*
 * Provides the tabbed editor for a consumed OData service. The constructor passes the service and
 * the shared modeler services to the base editor. It then builds a ConsumedODataServiceSpec from
 * the service, the dialogs, icons and popups, and a callback that opens the service's metadata
 * editor, and initializes the editor with that spec.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class ConsumedODataServiceEditor : UIFrameworkTabbedEditor
	{
		public ConsumedODataServiceEditor(
			ConsumedODataService service,
			IProjectManager projectManager,
			IStorageUI storageUI,
			IToolWindowManager toolWindowManager,
			IClipboard clipboard,
			IModelerSettingsManager modelerSettingsManager,
			IUIFrameworkControlFactory uiFrameworkControlFactory,
			IDialogs dialogs,
			IIconManager iconManager,
			IPopupManager popupManager,
			IConflictStatusBarFactory conflictStatusBarFactory)
			: base(
			service,
			projectManager,
			storageUI,
			toolWindowManager,
			clipboard,
			modelerSettingsManager,
			uiFrameworkControlFactory,
			conflictStatusBarFactory)
		{
			var consumedODataServiceSpec = new ConsumedODataServiceSpec(
				service,
				dialogs,
				iconManager,
				popupManager,
				() => RestServiceViews.ShowConsumedODataServiceMetadataEditor(service));
			// Runs after the base constructor has finished, so the spec is attached to a fully
			// built editor.
			this.Init(consumedODataServiceSpec);
		}
	}
}
