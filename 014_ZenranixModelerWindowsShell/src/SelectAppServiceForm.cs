/*
 * A dialog spec for picking an app service from the app store, a file on disk or a URL.
 * CollectControls builds the group box from the current AppServiceSource, which is bound to radio
 * buttons, and it adds only the input for that source. A store selection arrives through the
 * container's OnControlSelected event and is stored as SelectedAppService, then exposed as its app
 * id. The file path is filled in only through the open-file dialog.
 */
using System;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Windows.Forms.Integration;

namespace Zenranix.Modeler.WindowsShell
{
    public class SelectAppServiceForm : DefaultFormSpec
    {
        private AppServiceContainer appServiceContainer;
        /// <summary>
        /// Set by AppLayoutSelected. It stays null until a service is clicked in the container.
        /// </summary>
        private AppLayout SelectedAppService { get; set; }

        public SelectAppServiceForm()
        {
            // Starts on the app store, so the first build shows the recent-services list.
            AppServiceSource = AppServiceSource.AppStore;
        }

        public override string Title
        {
            get { return "Select App Service"; }
        }

        public AppServiceSource AppServiceSource { get; private set; }
        public string SelectedAppServiceId
        {
            get 
            {
                // Returns an empty string instead of null when nothing is selected.
                if (SelectedAppService != null)
                    return SelectedAppService.MxAppOverview.AppId;

                return "";
            }
        }
        public string FilePath { get; private set; }
        public string AppUrl { get; private set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var grouPbox = grp.AddGroupBox("Select app service");

            // Two-way binding: the radio choice writes AppServiceSource, which decides the
            // controls on the next collection.
            var gbSource = grouPbox.AddRadioButtonsEnum("Source", false)
                    .Get(() => AppServiceSource)
                    .Set(v => AppServiceSource = v);

            if (AppServiceSource == AppServiceSource.AppStore)
            {
                grouPbox.AddLabel("Most recent app services");
                // A new container is created on each collection, and its selection event is wired
                // to record the chosen layout.
                appServiceContainer = new AppServiceContainer();
                appServiceContainer.OnControlSelected += AppLayoutSelected;

                // The WPF container is hosted in Windows Forms through ElementHost, at a height of
                // 300 scaled for DPI.
                var elementHost = new ElementHost { Child = appServiceContainer, Height = GraphicsUtil.FixForDpi(300) };

                grouPbox.AddUserControl(() => elementHost);
                elementHost.Enabled = AppServiceSource == AppServiceSource.AppStore;
            } 

            if (AppServiceSource == AppServiceSource.File)
            {
                    // Bound with Get only, so FilePath changes only through SelectFile.
                    grouPbox.AddTextBoxAndButton("Select a file from disk", "Select...", SelectFile, true)
                            .Get(() => FilePath);
            }

            if (AppServiceSource == AppServiceSource.Url)
            {
                grouPbox.AddTextBox("Enter a URL")
                        .Get(() => AppUrl)
                        .Set(v => AppUrl = v);
            }
            // Passes the previously stored selection to the newly built container.
            appServiceContainer.SelectChild(SelectedAppService);
        }

        private void SelectFile()
        {
            string file = Dialogs.OpenFile("Import Zenranix Service Definition", "MSD Files (*.msd)|*.msd|All Files (*.*)|*.*");
            // A cancelled or empty dialog result leaves any earlier FilePath unchanged.
            if (String.IsNullOrEmpty(file))
                return;
            FilePath = file;
        }

        private void AppLayoutSelected(AppLayout appLayout)
        { 
            SelectedAppService = appLayout;
        }

    }
}
