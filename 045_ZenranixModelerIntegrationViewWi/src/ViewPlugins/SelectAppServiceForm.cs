/*
 * A dialog spec for picking an app service. A radio group chooses the source, and each time the
 * controls are collected, the current source decides the group's contents: a hosted list of recent
 * app services (Connector), a file picker (File) or a URL text box (Url). The list reports clicks
 * through a callback that stores the chosen layout, and callers read the result through
 * SelectedAppServiceId, FilePath or AppUrl.
 */
using Zenranix.Modeler.UIFramework;
using System;

namespace Zenranix.Modeler.Integration.View.Windows.ViewPlugins
{
    public class SelectAppServiceForm : DefaultFormSpec
    {
        /// <summary>
        /// Width returns DIALOG_WIDTH; CONTROL_HEIGHT fixes the height of the hosted list.
        /// </summary>
        private const int DIALOG_WIDTH = 710;
        private const int CONTROL_HEIGHT = 300;

        /// <summary>
        /// A new container is built on each Connector-mode collection, with this form's handler
        /// subscribed.
        /// </summary>
        private AppServiceContainer appServiceContainer;

        public SelectAppServiceForm()
        {
            // Connector is the default, so the recent-services list shows on first display.
            AppServiceSource = AppServiceSource.Connector;
        }

        public override String Title => "Select App Service";

        public override int Width => DIALOG_WIDTH;

        public AppServiceSource AppServiceSource { get; private set; }

        private AppLayout SelectedAppService { get; set; }

        /// <summary>
        /// Returns an empty string, not null, when nothing is selected.
        /// </summary>
        public string SelectedAppServiceId
        {
            get
            {
                if (SelectedAppService != null)
                {
                    return SelectedAppService.MxAppOverview.AppId;
                }

                return "";
            }
        }

        public string FilePath { get; private set; }

        public string AppUrl { get; private set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var selectAppService = grp.AddGroupBox("Select app service");

            selectAppService.AddRadioButtonsEnum<AppServiceSource>("Source")
                .Get(() => AppServiceSource)
                .Set(v => AppServiceSource = v);

            if (AppServiceSource == AppServiceSource.Connector)
            {
                selectAppService.AddLabel("Most recent app services");
                appServiceContainer = new AppServiceContainer();
                appServiceContainer.OnControlSelected += AppLayoutSelected;

                // ElementHost lets the hosted list sit inside the Windows Forms group.
                var elementHost = new System.Windows.Forms.Integration.ElementHost();
                elementHost.Child = appServiceContainer;
                elementHost.Height = CONTROL_HEIGHT;
                selectAppService.AddUserControl(() => elementHost);

                elementHost.Enabled = AppServiceSource == AppServiceSource.Connector;
            }

            if (AppServiceSource == AppServiceSource.File)
            {
                // Only a getter is bound, so typing does not change FilePath; only SelectFile sets
                // it.
                selectAppService.AddTextBoxAndButton("Select a file from disk", "Select...", SelectFile)
                    .Get(() => FilePath);
            }

            if (AppServiceSource == AppServiceSource.Url)
            {
                selectAppService.AddTextBox("Enter a URL")
                    .Get(() => AppUrl)
                    .Set(v => AppUrl = v);
            }

            // Need to refresh this after re-initializing the IUIFrameworkForm.
            appServiceContainer.SelectChild(SelectedAppService);
        }

        private void SelectFile()
        {
            string file = Dialogs.OpenFile("Import Zenranix Service Definition", "MSD Files (*.msd)|*.msd|All Files (*.*)|*.*", null);
            // A cancelled dialog returns empty, which keeps any earlier path.
            if (String.IsNullOrEmpty(file))
            {
                return;
            }

            FilePath = file;
        }

        /// <summary>
        /// Called by the container when a tile is clicked.
        /// </summary>
        private void AppLayoutSelected(AppLayout appLayout)
        {
            SelectedAppService = appLayout;
        }
    }
}
