/*
 * Dialog for choosing an app service from one of three sources: recent App Store services, an .msd
 * file on disk, or a typed URL. CollectControls adds the source radio group and then only the
 * input that matches the current AppServiceSource. The store list reports clicks through
 * AppLayoutSelected, which records the chosen tile. Callers read the outcome from
 * SelectedAppServiceId, FilePath or AppUrl.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Integration.View.Windows.ViewPlugins;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View.Windows.AppServices
{
	public class SelectAppServiceForm : DefaultFormSpec, ISelectAppServiceForm
	{
		private const int DIALOG_WIDTH = 710;
		private const int CONTROL_HEIGHT = 300;

		private AppServiceContainer appServiceContainer;

		public SelectAppServiceForm()
		{
			// The App Store source is preselected when the form is created.
			AppServiceSource = AppServiceSource.AppStore;
		}

		public override string Title
		{
			get { return "Select App Service"; }
		}

		public override int Width
		{
			get
			{
				return DIALOG_WIDTH;
			}
		}

		public AppServiceSource AppServiceSource { get; private set; }

		AppLayout SelectedAppService { get; set; }

		public string SelectedAppServiceId
		{
			get
			{
				// With no tile clicked, this gives an empty string rather than null.
				return SelectedAppService != null
					? SelectedAppService.MxAppOverview.AppId
					: "";
			}
		}

		public string FilePath { get; private set; }
		public string AppUrl { get; private set; }


		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var group = grp.AddGroupBox("Select app service");
			group.AddRadioButtonsEnum<AppServiceSource>("Source")
				.Get(() => AppServiceSource)
				.Set(v => AppServiceSource = v);

			if (AppServiceSource == AppServiceSource.AppStore)
			{
				group.AddLabel("Most recent app services");
				// Each call builds a new container, which starts loading store data in its
				// constructor. The handler keeps SelectedAppService set to the tile the user last
				// clicked.
				appServiceContainer = new AppServiceContainer();
				appServiceContainer.OnControlSelected += AppLayoutSelected;
				var control = new System.Windows.Forms.Integration.ElementHost { Child = appServiceContainer, Height = CONTROL_HEIGHT };

				group.AddUserControl(() => control);
				control.Enabled = AppServiceSource == AppServiceSource.AppStore;
			}

			if (AppServiceSource == AppServiceSource.File)
				group.AddTextBoxAndButton("Select a file from disk", "Select...", SelectFile, true)
					.Get(() => FilePath);


			if (AppServiceSource == AppServiceSource.Url)
			{
				group.AddTextBox("Enter a URL")
					.Get(() => AppUrl)
					.Set(v => AppUrl = v);
			}

			// Passes the remembered selection back to the container built above.
			appServiceContainer.SelectChild(SelectedAppService);
		}

		void SelectFile()
		{
			string fileName = Dialogs.OpenFile("Import Zenranix Service Definition", "MSD Files (*.msd)|*.msd|All Files (*.*)|*.*");
			// If the dialog is cancelled it returns no name, so the earlier FilePath is kept.
			if (string.IsNullOrEmpty(fileName))
				return;
			FilePath = fileName;
		}

		void AppLayoutSelected(AppLayout appLayout)
		{
			SelectedAppService = appLayout;
		}
	}
}
