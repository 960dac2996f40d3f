/*
 * Property form for an App Store-sourced item. It shows a bound checkbox, the version, and two
 * links that open the App Store pane on the matching guid.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	public class AppstorePropertiesForm : FormObject
	{
		private readonly IFromAppstore fromAppstore;

		public AppstorePropertiesForm(IFromAppstore fromAppstore)
		{
			this.fromAppstore = fromAppstore;
		}

		public override void CollectControls(FormSpec form)
		{
			// The checkbox reads and writes the item's FromAppStore through these delegates.
			form.AddCheckBox("From App Store")
				.Get(() => fromAppstore.FromAppStore)
				.Set(v => fromAppstore.FromAppStore = v);

			form.AddLabel("Version " + fromAppstore.AppStoreVersion);

			form.AddLabel("App Store Guid");
			// The link text is the guid with a leading space. Clicking the link opens that guid.
			form.AddLink(" " + fromAppstore.AppStoreGuid, GotoAppstore);
			form.AddLabel("App Store Version Guid");
			form.AddLink(" " + fromAppstore.AppStoreVersionGuid, GotoAppstoreVersion);
		}

		private void GotoAppstore()
		{
			ShowAppStoreApp(fromAppstore.AppStoreGuid);
		}

		private void GotoAppstoreVersion()
		{
			ShowAppStoreApp(fromAppstore.AppStoreVersionGuid);
		}

		// The built App Store pane (015's Marketplace tab) in place of the main form's, which nothing sets.
		internal static void ShowAppStoreApp(string appId)
		{
			// The manager is resolved from the service locator on each call. Show runs before
			// OpenApp.
			var appStore = Utility.DIContainer.ServiceLocator.Resolve<Core.View.AppStore.IAppStoreManager>();
			appStore.Show();
			appStore.Control.OpenApp(appId);
		}
	}
}
