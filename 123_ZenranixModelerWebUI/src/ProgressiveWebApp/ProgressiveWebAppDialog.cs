/*
 * Builds a dialog that tells the user how to open the running web app on a mobile device. It fills
 * three numbered panels in order: a hint to use the camera, with phone images; radio buttons for
 * choosing a web profile; and the connection details with a QR code. The constructor records the
 * responsive profile, the active configuration and a list of local network connections, and
 * CollectControls later builds the controls from them. In sandbox run mode the address is the run
 * profile manager's app URL. Otherwise it is built from a network connection's IP address and the
 * runtime port, and both kinds are passed through the browser opener with the active profile's
 * kind.
 */
#region Automatic Code

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.PhoneGap;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Properties;

#endregion

namespace Zenranix.Modeler.WebUI.ProgressiveWebApp
{
    /// <summary>
    /// A form spec whose Title and CollectControls overrides supply the dialog caption and its
    /// controls.
    /// </summary>
    public class ProgressiveWebAppDialog : DefaultFormSpec
    {
        [NotNull]
        private readonly IRunProfileManager runProfileManager;
        [NotNull]
        private readonly IProject project;
        [NotNull]
        private readonly IGuiThreadExecutor guiThreadExecutor;
        [NotNull]
        private readonly IBrowserOpener browserOpener;

        /// <summary>
        /// Read once in the constructor, and supplies both the port-only-local flag and the runtime
        /// port number used in every local URL.
        /// </summary>
        private readonly IConfiguration activeConfiguration;
        /// <summary>
        /// A list of the connections found when the dialog is created, so the count that picks the
        /// layout matches the entries shown.
        /// </summary>
        private readonly List<NetworkConnectionInfo> networkConnections;
        /// <summary>
        /// The factory's GetSize also sets the width of the QR code column, so the image and its
        /// column agree.
        /// </summary>
        private readonly QRCodeFactory qrCodeFactory;

        /// <summary>
        /// Null until CollectControls runs, and OpenSettings depends on it being set.
        /// </summary>
        private IUIFrameworkForm uiForm;
        /// <summary>
        /// Starts as the responsive web profile, and the profile radio buttons write their choice
        /// back here.
        /// </summary>
        private NavigationProfile activeProfile;
        /// <summary>
        /// The first connection, or null when none exist. The zero-connection case returns before
        /// this is used.
        /// </summary>
        private NetworkConnectionInfo selectedConnection;
        private ColumnSpec qrColumn;
        private TableSpec connectTable;

        public ProgressiveWebAppDialog([NotNull] IRunProfileManager runProfileManager,
                                       [NotNull] IProject project,
                                       [NotNull] IGuiThreadExecutor guiThreadExecutor,
                                       [NotNull] IBrowserOpener browserOpener)
        {
            // Each dependency is checked at once, so a missing service fails here and not later
            // when a control is built.
            this.runProfileManager = runProfileManager ?? throw new ArgumentNullException(nameof(runProfileManager));
            this.project = project ?? throw new ArgumentNullException(nameof(project));
            this.guiThreadExecutor = guiThreadExecutor ?? throw new ArgumentNullException(nameof(guiThreadExecutor));
            this.browserOpener = browserOpener ?? throw new ArgumentNullException(nameof(browserOpener));

            qrCodeFactory = new QRCodeFactory(174);
            activeProfile = project.GetNavigation().GetWebProfile(ProfileKind.Responsive);
            activeConfiguration = project.Settings.ConfigurationSettings.ActiveConfiguration;

            networkConnections = NetworkUtil.GetLocalNetworkConnections().ToList();
            selectedConnection = networkConnections.FirstOrDefault();
        }

        private readonly Bitmap phoneAppleImage = Resources.PhoneApple;
        private readonly Bitmap phoneAndroidImage = Resources.PhoneAndroid;

        public override string Title { get { return "View Web App"; } }

        public override void CollectControls(IGroup grp, IUIFrameworkForm _uiForm)
        {
            uiForm = _uiForm;

            grp.AddLabel("Your App is ready to be viewed.").FontSize(FontSize.Large).Margin(left: 16, top: 16, right: 6, bottom: 16);

            // The panels are added in the order of their numbered headings.
            CollectCameraControls(grp.AddPanel().BackColor(ColorScheme.Background.Light));
            CollectProfileControls(grp.AddPanel().BackColor(ColorScheme.Background.Light));
            CollectConnectControls(grp.AddPanel().BackColor(ColorScheme.Background.Light));
        }

        private void CollectCameraControls(IGroup grp)
        {
            grp.AddLabel("1. Open the camera app on your device").BoldFontStyle().FontSize(FontSize.Large);

            var mainTable = grp.AddTable().Margin(left: 20,right: 0);
            
            var leftColumn = mainTable.AddColumn(autoWidth: false);
            leftColumn.AddLabel("On most devices, the default camera app is capable of scanning QR codes.");
            leftColumn.AddLabel("You can also use any QR scanning app of your choice.", 8);
            
            // An empty 32-wide column that spaces the text from the phone images.
            mainTable.AddColumn(width: 32);
            var appleColumn = mainTable.AddColumn(phoneAppleImage.Width);
            appleColumn.AddImage(phoneAppleImage, imageScalingFactor: 1);
            // The extra 32 leaves space to the right of the Android image.
            var androidColumns = mainTable.AddColumn(phoneAndroidImage.Width + 32);
            androidColumns.AddImage(phoneAndroidImage, imageScalingFactor: 1);
        }

        private void CollectProfileControls(IGroup grp)
        {
            grp.AddLabel("2. Select a profile").BoldFontStyle().FontSize(FontSize.Large);

            // Hybrid profiles are left out (WebProfiles holds the web kinds only) and the rest are
            // ordered by kind, so the radio buttons keep a fixed order.
            var profiles = project.GetNavigation().WebProfiles.OrderBy(profile => profile.Kind);
            // Bound through Get and Set to activeProfile, so the selection starts on the
            // responsive profile.
            grp.AddRadioButtons(
                "Profile",
                profiles,
                profile => profile.DisplayName,
                true,
                null,
                0)
                .ShowLabel(false)
                .Get(() => activeProfile)
                .Set(profile => activeProfile = profile);
        }

        private void CollectConnectControls(IGroup grp)
        {
            connectTable = grp.AddTable().Margin(left: 14);

            var column = connectTable.AddColumn(autoWidth: false);
            column.AddLabel("3. Connect to your app").BoldFontStyle().FontSize(FontSize.Large);

            // Sandbox mode uses the hosted app URL. Any other mode uses the local IP address and
            // the runtime port.
            if (runProfileManager.ActiveRunMode == ProjectRunMode.Sandbox)
                CollectSandboxControls(column, connectTable);
            else
                CollectLocalControls(grp, column, connectTable);
        }

        private void CollectSandboxControls(ColumnSpec column, TableSpec table)
        {
            // A trailing slash is appended to AppUrl before the device URL is built for the
            // current profile kind.
            var url = browserOpener.GetDeviceUrl(runProfileManager.AppUrl + "/", activeProfile.Kind);
            column.AddLabel("Via App URL:", 8).BoldFontStyle();
            column.AddLabel(url);

            CollectQRCodeControls(table, url);
        }

        private void CollectLocalControls(IGroup grp, ColumnSpec column, TableSpec _table)
        {
            column.AddLabel("Via local IP address:", 8).BoldFontStyle();

            // When the port accepts only local connections, the method stops after adding the
            // settings link, so no QR code column is added.
            if (activeConfiguration.RuntimePortOnlyLocal)
            {
                grp.AddLabel("The runtime port must be open to other machines to view your app on your mobile device.");
                grp.AddLink("Click here to change the configuration", OpenSettings);
                grp.AddLabel("Note: after changing the configuration, your application needs to be restarted.").BoldFontStyle();
                return;
            }

            // Zero connections shows only a message. One shows a plain label. Two or more become
            // radio buttons bound to selectedConnection.
            switch (networkConnections.Count)
            {
                case 0:
                    grp.AddLabel("No active network connection detected. A network connection is required to view your app on your mobile device.");
                    return;

                case 1:
                    column.AddLabel(GetConnectionDescription(selectedConnection));
                    break;

                default:
                    column.AddRadioButtons("Connection", networkConnections, GetConnectionDescription, true, null, 0)
                    .Get(() => selectedConnection)
                    .Set(v => selectedConnection = v)
                    .ShowLabel(false);
                    break;
            }

            column.AddLabel("Note: Your mobile device needs to be on the same network.").Margin(left: 14).TextColor(ColorScheme.Text.Note);

            // The QR code is made from the connection selected at this moment, which at first is
            // the first entry in the list.
            CollectQRCodeControls(_table, GetConnectionUrl(selectedConnection));
        }

        private void CollectQRCodeControls(TableSpec _table, String url)
        {
            // The QR code gets its own column beside the text column in connectTable.
            qrColumn = _table.AddColumn(qrCodeFactory.GetSize(), autoWidth: true);
            qrColumn.AddImage(qrCodeFactory.GetQRCode(url)).Margin(right: 0);
            qrColumn.AddLabel("(scan the QR-code)").TextColor(ColorScheme.Text.Note).Margin(0).Indent(34);
        }

        private string GetConnectionDescription(NetworkConnectionInfo connection)
        {
            // Any type other than Wired is labelled Wireless. For example, a wired entry shows as
            // its device URL followed by " (Wired)".
            var connectionType = connection.ConnectionType == NetworkConnectionType.Wired ? "Wired" : "Wireless";
            return GetConnectionUrl(connection) + " (" + connectionType + ")";
        }

        private string GetConnectionUrl(NetworkConnectionInfo connection)
        {
            var appUrl = String.Format("http://{0}:{1}/", connection.IpAddress, activeConfiguration.RuntimePortNumber);
            return browserOpener.GetDeviceUrl(appUrl, activeProfile.Kind);
        }

        private void OpenSettings()
        {
            // The dialog is cancelled first, so it is closed before the project settings editor
            // opens.
            uiForm.Cancel();

            // The edit is queued through the GUI thread executor and is not run inside the link's
            // click handler.
            guiThreadExecutor.ExecuteAsync(() => DocumentUtil.Edit(project.Settings, default(FocusInfo), false));
        }
    }
}
