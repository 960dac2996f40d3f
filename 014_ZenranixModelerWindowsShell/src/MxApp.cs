/*
 * Extends the overview model of an app with version details: version number, framework version,
 * publish date, documentation URL and release notes. It also holds lists of reviews and screenshot
 * URLs and an optional GitHubInfo. The constructor passes the shared fields to MxAppOverview and
 * starts both lists empty. The lists are exposed live, so callers add reviews and screenshot URLs
 * after construction. GitHubInfo is the only value that can be replaced later, and it stays null
 * until assigned.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WindowsShell
{
    public class MxApp : MxAppOverview
    {
        /// <summary>
        /// Never null. Callers fill it through the Comments property.
        /// </summary>
        private readonly List<MxReview> comments;
        private readonly List<string> screenshotUrls;
        private readonly string documentationUrl;
        private readonly string releaseNotes;
        private GitHubInfo gitHubInfo;

        public MxApp(string appId, string versionNumber, string logoUrl, string name, string description, string website, PricingType pricing,
                     string supportType, AppType type, string frameworkVersion, long numberOfDownloads, long numberOfReviews, int rating,
                     DateTime publishDate, PublisherType publisherType, long publisherNumber, string publisherName, string sourceFileName,
                     string documentationUrl, string releaseNotes, bool isPrivate)
            : base(
                appId, logoUrl, name, description, website, pricing, supportType, type, numberOfDownloads, numberOfReviews,
                rating, publisherType, publisherNumber, publisherName, sourceFileName, isPrivate)
        {
            VersionNumber = versionNumber;
            FrameworkVersion = frameworkVersion;
            PublishDate = publishDate;
            comments = new List<MxReview>();
            screenshotUrls = new List<string>();
            this.documentationUrl = documentationUrl;
            this.releaseNotes = releaseNotes;
            // Null means no GitHub data is attached.
            gitHubInfo = null;
        }

        public string FrameworkVersion { get; private set; }

        public DateTime PublishDate { get; private set; }

        public string VersionNumber { get; private set; }

        /// <summary>
        /// Returns the live list, not a copy, so a change made through any reference is seen by
        /// every holder.
        /// </summary>
        public List<MxReview> Comments
        {
            get
            {
                return comments;
            }
        }

        /// <summary>
        /// Also returns the live list, so screenshot URLs are appended to it directly.
        /// </summary>
        public List<string> ScreenshotUrls
        {
            get
            {
                return screenshotUrls;
            }
        }

        public string DocumentationUrl
        {
            get
            {
                return documentationUrl;
            }
        }

        public string ReleaseNotes
        {
            get
            {
                return releaseNotes;
            }
        }

        /// <summary>
        /// Null until a caller sets it, so readers must check before use.
        /// </summary>
        [CanBeNull]
        public GitHubInfo GitHubInfo
        {
            get 
            {
                return gitHubInfo;
            }
            set
            {
                gitHubInfo = value;
            }
        }
    }
}
