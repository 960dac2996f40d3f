/*
 * Builds a grouped set of external links from configuration. Each link pairs a caption, an
 * absolute URL and an analytics caption with an icon. The constructor only wraps model building in
 * a Lazy, so no setting is read until the first GetItems call. Every later call returns that same
 * model instance. GetModel creates a new AppSwitcherModel and chains group and item calls in a
 * fixed order: four groups holding two, three, two and four items. Each item helper hands its
 * caption, setting key and subject to GetUrlDetails, which turns the setting into a Uri.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.Urls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

// ReSharper disable LocalizableElement

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    [Service]
    public class AppSwitcherItemsProvider : IAppSwitcherItemsProvider
    {
        /// <summary>
        /// These constants are configuration setting names, not URLs. GetUrlDetails passes them to
        /// GetSetting, so each one must match a key the configuration source defines.
        /// </summary>
        private const string SPRINTR_HOME_URL_KEY = "AppSwitcherSprintrHomeUrl";
        private const string STUDIO_PRO_URL_KEY = "VersionArchiveUrl";
        private const string CLOUD_URL_KEY = "AppSwitcherCloudUrl";
        private const string CONTROL_CENTER_URL_KEY = "AppSwitcherControlCenterUrl";
        private const string MARKETPLACE_URL_KEY = "AppSwitcherMarketplaceUrl";
        private const string DATA_HUB_URL_KEY = "AppSwitcherDataHubUrl";
        private const string ACADEMY_URL_KEY = "AppSwitcherAcademyUrl";
        private const string DOCUMENTATION_URL_KEY = "DocumentationUrl";
        private const string FORUM_URL_KEY = "AppSwitcherForumUrl";
        private const string COMMUNITY_URL_KEY = "AppSwitcherCommunityUrl";
        private const string PORTFOLIO_URL_KEY = "AppSwitcherPortfolioUrl";

        private readonly IConfigurationManager configurationManger;
        /// <summary>
        /// The first access runs GetModel once and caches the result. Lazy built from a factory
        /// also caches an exception, so a bad setting makes every later GetItems call fail the same
        /// way.
        /// </summary>
        private readonly Lazy<IAppSwitcherModel> appSwitcherModel;

        /// <summary>
        /// The first call triggers all eleven configuration reads and Uri parses; later calls only
        /// return the cached model.
        /// </summary>
        public IAppSwitcherModel GetItems()
        {
            return appSwitcherModel.Value;
        }

        public AppSwitcherItemsProvider(IConfigurationManager configurationManger)
        {
            this.configurationManger = configurationManger;
            // Passing the method group defers every configuration read, so constructing this
            // service never touches settings.
            this.appSwitcherModel = new Lazy<IAppSwitcherModel>(GetModel);
        }

        private IAppSwitcherModel GetModel()
        {
            // Chain order decides display order. Each AddGroupItem follows the AddOrGetGroup call
            // it comes after, so moving a line moves that item to a different group.
            return new AppSwitcherModel()
                .AddOrGetGroup("Make")
                .AddGroupItem(GetZenranixHomeDetails())
                .AddGroupItem(GetStudioProDetails())
                .AddOrGetGroup("Manage")
                .AddGroupItem(GetCloudDetails())
                .AddGroupItem(GetControlCenterDetails())
                .AddGroupItem(GetPortfolioDetails())
                .AddOrGetGroup("Extend")
                .AddGroupItem(GetMarketplaceDetails())
                .AddGroupItem(GetDataHubDetails())
                .AddOrGetGroup("Learn")
                .AddGroupItem(GetAcademyDetails())
                .AddGroupItem(GetDocsDetails())
                .AddGroupItem(GetForumDetails())
                .AddGroupItem(GetCommunityDetails());
        }

        /// <summary>
        /// Each helper returns a tuple of link details and icon for AddGroupItem. The string
        /// caption reaches the LocalizableString parameter through an implicit conversion.
        /// </summary>
        private (UrlDetails, Image) GetZenranixHomeDetails()
            => (GetUrlDetails("Zenranix Home", SPRINTR_HOME_URL_KEY, AppSwitcherExternalLinkSubject.ZenranixHome), EtoIcons.MxDockMxHome);

        private (UrlDetails, Image) GetStudioProDetails()
            => (GetUrlDetails("Get Studio Pro", STUDIO_PRO_URL_KEY, AppSwitcherExternalLinkSubject.StudioPro), EtoIcons.MxDockMxStudioPro);

        private (UrlDetails, Image) GetCloudDetails()
            => (GetUrlDetails("Cloud", CLOUD_URL_KEY, AppSwitcherExternalLinkSubject.Cloud), EtoIcons.MxDockMxCloud);

        private (UrlDetails, Image) GetControlCenterDetails()
            => (GetUrlDetails("Control Center", CONTROL_CENTER_URL_KEY, AppSwitcherExternalLinkSubject.ControlCenter), EtoIcons.MxDockMxControlCenter);

        private (UrlDetails, Image) GetPortfolioDetails()
            => (GetUrlDetails("Portfolio", PORTFOLIO_URL_KEY, AppSwitcherExternalLinkSubject.ControlCenter), EtoIcons.MxDockMxPortfolio);

        private (UrlDetails, Image) GetMarketplaceDetails()
            => (GetUrlDetails("Marketplace", MARKETPLACE_URL_KEY, AppSwitcherExternalLinkSubject.Marketplace), EtoIcons.MxDockMxMarketplace);

        private (UrlDetails, Image) GetDataHubDetails()
            => (GetUrlDetails("Catalog", DATA_HUB_URL_KEY, AppSwitcherExternalLinkSubject.DataHub), EtoIcons.MxDockMxCatalog);

        private (UrlDetails, Image) GetAcademyDetails()
            => (GetUrlDetails("Academy", ACADEMY_URL_KEY, AppSwitcherExternalLinkSubject.Academy), EtoIcons.MxDockMxAcademy);

        private (UrlDetails, Image) GetDocsDetails()
            => (GetUrlDetails("Docs", DOCUMENTATION_URL_KEY, AppSwitcherExternalLinkSubject.Docs), EtoIcons.MxDockMxDocs);

        private (UrlDetails, Image) GetForumDetails()
            => (GetUrlDetails("Forum", FORUM_URL_KEY, AppSwitcherExternalLinkSubject.Forum), EtoIcons.MxDockMxForum);

        private (UrlDetails, Image) GetCommunityDetails()
            => (GetUrlDetails("Community", COMMUNITY_URL_KEY, AppSwitcherExternalLinkSubject.Community), EtoIcons.MxDockMxCommunity);

        /// <summary>
        /// new Uri throws for a null setting, and throws UriFormatException for a relative or
        /// malformed one. Because this runs inside the Lazy factory, either error surfaces from
        /// GetItems rather than from the constructor.
        /// </summary>
        private UrlDetails GetUrlDetails(LocalizableString name, string key, AppSwitcherExternalLinkSubject subject)
        {
            return new UrlDetails(
                new Uri(configurationManger.GetSetting(key)),
                name,
                new AnalyticsMetaData(subject.GetCaption()));
        }
    }
}
