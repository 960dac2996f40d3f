/*
 * Shows a publisher's name, logo and profile text, a link to its organisation when it has one, and
 * a list of the publisher's apps. The publisher is loaded through BackgroundUtil, which ends in
 * ShowPublisher or ShowError. The apps group box starts its own separate load in Init. Clicking
 * the organisation link enters a new publisher details state for that organisation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStore.Windows.States;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for PublisherDetails.xaml
    /// </summary>
    public partial class PublisherDetails : UserControl
    {
        private const int PAGE_SIZE = 5;
        private readonly AppStoreGuiManager guiManager;

        public PublisherDetails(AppStoreGuiManager guiManager, PublisherType publisherType, long publisherId)
        {
            InitializeComponent();
            this.guiManager = guiManager;

            BeginLoadData(publisherType, publisherId);

            // The apps box starts collapsed, and grpApps_DataLoaded shows it only after a load
            // that produced at least one item.
            grpApps.Visibility = Visibility.Collapsed;
            grpApps.Init(guiManager.DataManager.GetPublisherAppsDataSource(publisherId),
                         o => new AppOverviewItem(guiManager, o, true, true, false),
                         MxAppStoreGroupBoxStyle.List, 0);
        }

        private void BeginLoadData(PublisherType publisherType, long publisherId)
        {
            // The placeholder text stays until ShowPublisher or ShowError replaces the name.
            txtName.Text = "Loading...";
            txtMission.Text = "";

            BackgroundUtil.Do(() => LoadData(publisherType, publisherId), ShowPublisher, ShowError);
        }

        private MxPublisher LoadData(PublisherType publisherType, long publisherId)
        {
            return guiManager.DataManager.GetPublisher(publisherType, publisherId);
        }

        private void ShowPublisher(MxPublisher publisher)
        {
            txtName.Text = publisher.Name;
            imgLogo.Source = ImageUrlUtil.FromUrl(publisher.LogoUrl);
            // An empty profile hides the mission text block.
            if (publisher.Profile == "")
                txtMission.Visibility = Visibility.Collapsed;
            else
                txtMission.Text = publisher.Profile;
            // An organisation number of zero means there is no organisation link, so the whole
            // panel is collapsed.
            if (publisher.OrganisationNumber != 0)
            {
                var publisherLinkItem = new PublisherLinkItem(guiManager, PublisherType.Organisation, publisher.OrganisationNumber, publisher.OrganisationName);
                publisherLinkItem.OnClick += publisherLinkItem_OnClick;
                pnlOrganisation.Children.Add(publisherLinkItem);
            }
            else
            {
                pnlOrganisation.Visibility = Visibility.Collapsed;
            }
        }

        private void ShowError(Exception ex)
        {
            txtName.Text = "Unable to connect to the Zenranix AppStore.";
        }

        private void publisherLinkItem_OnClick(PublisherType publisherType, long publisherId)
        {
            // This enters a new state rather than reloading this control, so the organisation gets
            // its own details view.
            guiManager.EnterState(new PublisherDetailsState(guiManager, publisherType, publisherId));
        }

        private void grpApps_DataLoaded()
        {
            if (!grpApps.IsEmpty)
                grpApps.Visibility = Visibility.Visible;
        }
    }
}
