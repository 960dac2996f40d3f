using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    /// <summary>
    /// Full listing details of an app read from the App Store service, on top of the overview;
    /// comments and screenshot URLs start empty and are filled after construction.
    /// </summary>
    public partial class MxApp : MxAppOverview
    {
        public MxApp(string appId, string versionNumber, string logoUrl, string name, string description, string website, PricingType pricing,
                     string supportType, AppType type, string frameworkVersion, long numberOfDownloads, long numberOfReviews, int rating,
                     DateTime publishDate, PublisherType publisherType, long publisherNumber, string publisherName, string sourceFileName,
                     string documentationUrl, string releaseNotes, bool isPrivate, int appNumber)
            : base(
                appId, logoUrl, name, description, website, pricing, supportType, type, numberOfDownloads, numberOfReviews,
                rating, publisherType, publisherNumber, publisherName, sourceFileName, isPrivate)
        {
            AppId = appId;
            Name = name;
            Metadata = base.Metadata;
            VersionNumber = versionNumber;
            FrameworkVersion = frameworkVersion;
            PublishDate = publishDate;
            DocumentationUrl = documentationUrl;
            ReleaseNotes = releaseNotes;
            AppNumber = appNumber;
        }

        public string VersionNumber { get; }

        public string FrameworkVersion { get; }

        public DateTime PublishDate { get; }

        public string DocumentationUrl { get; }

        public string ReleaseNotes { get; }

        public int AppNumber { get; }

        /// <summary>
        /// The package id a download is handed (the app number, as AppDetailsVersion sets it).
        /// </summary>
        public string PackageId => AppNumber.ToString();

        /// <summary>
        /// The list itself is returned; reviews are added to it directly.
        /// </summary>
        public List<MxReview> Comments { get; } = new List<MxReview>();

        public List<string> ScreenshotUrls { get; } = new List<string>();

        /// <summary>
        /// Null for apps without a repository.
        /// </summary>
        public GitHubInfo GitHubInfo { get; set; }

        public ContentSupportType ContentSupportType { get; set; }

        public RelevantVersion RelevantVersion { get; set; }
    }
}
