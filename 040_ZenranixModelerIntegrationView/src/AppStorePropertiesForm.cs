/*
 * Form spec showing a document's App Store metadata: a bound checkbox for the from-App-Store flag,
 * the version, and links for the app guid and the version guid. Clicking a link passes that guid
 * to ShowAppStoreApp.
 */
using System;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	public class AppStorePropertiesForm : DefaultFormSpec
	{
		private readonly IFromAppStore fromAppStore;
		private readonly string documentName;

		public AppStorePropertiesForm(IFromAppStore fromAppStore, string documentName)
		{
			this.fromAppStore = fromAppStore;
			this.documentName = documentName;
		}

		public override string Title
		{
			get
			{
				return "App Store Properties of " + documentName;
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The checkbox reads and writes FromAppStore directly on the wrapped object, so
			// toggling it edits that object.
			grp.AddCheckBox("From App Store").Get(() => fromAppStore.FromAppStore).Set((v) => fromAppStore.FromAppStore = v);
			grp.AddLabel("Version " + fromAppStore.AppStoreVersion);
			grp.AddLabel("App Store Guid");
			// The leading space only pads the link text.
			grp.AddLink(" " + fromAppStore.AppStoreGuid, GotoAppstore);
			grp.AddLabel("App Store Version Guid");
			grp.AddLink(" " + fromAppStore.AppStoreVersionGuid, GotoAppstoreVersion);
		}

		private void GotoAppstore()
		{
			AppstorePropertiesForm.ShowAppStoreApp(fromAppStore.AppStoreGuid);
		}

		private void GotoAppstoreVersion()
		{
			AppstorePropertiesForm.ShowAppStoreApp(fromAppStore.AppStoreVersionGuid);
		}
	}
}
