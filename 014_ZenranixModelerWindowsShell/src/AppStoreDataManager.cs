/*
 * Wraps the App Store web service for the shell. Each call opens a fresh generated client for the
 * configured endpoint, runs one request and disposes it. Every request is authenticated with the
 * built-in guest account. Calls tied to a user also carry that user's name and password inside the
 * request body, taken from the stored userAuthentication or from the caller. Browsing is offered
 * as data source objects built with this manager and both credential sets. Lookups such as GetApp,
 * GetAllVersions and GetPublisher map service views into Mx model objects, filling defaults where
 * parts of a view are absent.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Zenranix.Modeler.WindowsShell.AppStoreService;

namespace Zenranix.Modeler.WindowsShell
{
	public class AppStoreDataManager
	{
		public const string CONNECTION_ERROR = "Unable to connect to the Zenranix AppStore.";
		/// <summary>
		/// Sent as the authentication argument of every service call in this class.
		/// </summary>
		readonly authentication guestAuthentication;

		readonly authentication userAuthentication;

		readonly string serviceName;

		/// <summary>
		/// Page size for the paged listings; GetTopFreeAppsDataSource ignores it and uses 10.
		/// </summary>
		readonly int pageSize;

		public AppStoreDataManager(authentication userAuthentication, string serviceName, int pageSize = 5)
		{
			this.guestAuthentication = new authentication
			{
				username = "modelerguest",
				password = "<guest-password>"
			};
			this.userAuthentication = userAuthentication;
			this.serviceName = serviceName;
			this.pageSize = pageSize;
		}

        /// <summary>
        /// Creates a new client per request from the endpoint configuration named by serviceName
        /// and disposes it when the delegate returns, so no connection state is kept between calls.
        /// </summary>
        public TResult DoRequest<TResult>(Func<AppStoreServiceMx6PortTypeClient, TResult> action)
		{
            using (var client = new AppStoreServiceMx6PortTypeClient(serviceName))
			{
				return action(client);
			}
		}

	    public string AppStoreLocation
	    {
	        get 
	        {
                // A client is opened only to read its configured endpoint address; no service
                // operation is invoked.
                var epUri = DoRequest(c => c.Endpoint.Address.Uri.AbsoluteUri);
	            // Keeps the URI up to and including the slash before "/ws/", so an address whose
	            // path is /ws/store yields the scheme, the host and a trailing slash. If "/ws/" is
	            // absent, IndexOf gives -1 and the result is the empty string.
	            return epUri.Substring(0, epUri.IndexOf("/ws/", StringComparison.Ordinal) + 1);
	        }
        }

		#region GetCategoryDataSource

		public CategoryDataSource GetCategoryDataSource()
		{
			return new CategoryDataSource(this, guestAuthentication);
		}

		#endregion

		#region Applications/Applicationoverview

		/// <summary>
		/// The listing factories differ only in filter type, filter number, search text and sort.
		/// New-app listings are newest first, subcategory, publisher and tag listings are by name
		/// ascending, and search is by download count descending. The All and Search types pass 0
		/// as the number.
		/// </summary>
		public AppOverviewDataSource GetNewAppsDataSource(PrivacyType privacyType)
		{
            return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, pageSize, GetAppsType.All, 0, "", GetAppsSortOn.Date, GetAppsSortOrder.Desc, privacyType);
		}

		public AppOverviewDataSource GetNewAppsDataSource(MxCategory category, PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, pageSize, GetAppsType.Category, category.Number, "", GetAppsSortOn.Date, GetAppsSortOrder.Desc, privacyType);
		}

		public AppOverviewDataSource GetNewAppsDataSource(MxSubcategory subcategory, PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, pageSize, GetAppsType.Subcategory, subcategory.Number, "", GetAppsSortOn.Date, GetAppsSortOrder.Desc, privacyType);
		}

		public AppOverviewDataSource GetAppsDataSource(MxSubcategory subcategory, PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, pageSize, GetAppsType.Subcategory, subcategory.Number, "", GetAppsSortOn.Name, GetAppsSortOrder.Asc, privacyType);
		}

		/// <summary>
		/// Publisher, tag and search listings always pass PrivacyType.All instead of taking a
		/// privacy filter.
		/// </summary>
		public AppOverviewDataSource GetPublisherAppsDataSource(long publisherId)
		{
			return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, pageSize, GetAppsType.Publisher, publisherId, "", GetAppsSortOn.Name, GetAppsSortOrder.Asc, PrivacyType.All);
		}

		public AppOverviewDataSource GetAppsDataSource(MxTag tag)
		{
			return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, pageSize, GetAppsType.Tag, tag.Number, "", GetAppsSortOn.Name, GetAppsSortOrder.Asc, PrivacyType.All);
		}

		public AppOverviewDataSource GetAppsDataSource(string searchString)
		{
			return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, pageSize, GetAppsType.Search, 0, searchString, GetAppsSortOn.NumberOfDownloads, GetAppsSortOrder.Desc, PrivacyType.All);
		}

		public AppOverviewDataSource GetTopFreeAppsDataSource(PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, guestAuthentication, userAuthentication, 10, GetAppsType.All, 0, "", GetAppsSortOn.NumberOfDownloads, GetAppsSortOrder.Desc, privacyType);
		}

		#endregion

		#region Examples

		public MxSubcategory GetExamplesCategory()
		{
            var request = new GetExamplesCategory();
            var result = DoRequest(c => c.GetExamplesCategory(guestAuthentication, request));

		    var resultSubcategory = result.Subcategory;
		    // A missing examples subcategory is returned as null, not as an error.
		    if (resultSubcategory == null) return null;

		    return new MxSubcategory(resultSubcategory.Number, resultSubcategory.FullName);
		}

		#endregion

		public MxApp GetApp(string appId)
		{
            // This lookup also sends the stored user's name and password inside the request.
            var request = new GetApp
			{
				UUID = appId, 
				Username = userAuthentication.username, 
				Password = userAuthentication.password
			};
            var result = DoRequest(c => c.GetApp(guestAuthentication, request).Result);

            // A null result from the service is passed on as null.
            if(result == null)
                return null;

		    var appVersion = result.AppView_Version != null
		        ? result.AppView_Version.Version
		        : null;
            
		    var appDetails = result.AppView_Publisher.Publisher;

			var pricing = result.Pricing;
            // Without version data these fall back to fixed values: framework "(unknown)", support
            // "None", publisher type "Me" and an empty file name.
            string frameworkVersion = appVersion != null ? appVersion.Version_Framework.Framework.Version : "(unknown)";
            string supportType = appVersion != null ? Conversions.GetSupportType(appVersion.SupportContract) : "None";
            string publisherType = appVersion != null ? string.Concat(appVersion.PublishedByType) : "Me";
            string fileName = appVersion != null ? appVersion.FileName : "";
            
            var app = new MxApp(result.UUID, result.VersionNr, result.LogoUrl, result.DisplayName, result.Description, "", Conversions.GetPricingType(pricing), supportType, Conversions.GetAppType(result.AppTypeView), frameworkVersion, result.NrOfDownloads, Convert.ToInt32(result.NrOfReviews), Convert.ToInt32(result.AvgRating), result.PublishDate, Conversions.GetPublisherType(publisherType), appDetails.Number, appDetails.PublicName, fileName, result.DocumentationURL, result.ReleaseNotes, result.PrivateApp);

			if(result.AppView_Tag != null)
            foreach (var tag in result.AppView_Tag)
			{
				app.AddTag(tag.Number, tag.Caption);
			}

            if (result.AppView_Subcategory != null)
            foreach (var subcategory in result.AppView_Subcategory)
			{
				app.AddSubcategory(subcategory.Number, subcategory.FullName);
			}

            // Reviews come from two places, the app's own comments and the service version's
            // comments, and both are merged into one list.
            if (appVersion != null && appVersion.Version_App.App.Comment_App != null)
				foreach (var comment in appVersion.Version_App.App.Comment_App)
				{
				    // A comment without a partner employee is attributed to "(unknown)".
				    string publisher = comment.Comment_PartnerEmployee != null ? comment.Comment_PartnerEmployee.OrganisationEmployee.PublicName : "(unknown)";
					app.Comments.Add(new MxReview(comment.Text, publisher, Convert.ToInt32(comment.Rating), comment.DateCreated));
				}

		    var sversion = result.AppView_ServiceVersion != null
		        ? result.AppView_ServiceVersion.ServiceVersion
		        : null;
            if (sversion != null && sversion.ServiceVersion_AppService != null && sversion.ServiceVersion_AppService.AppService.Comment_AppService != null)
                foreach (var comment in sversion.ServiceVersion_AppService.AppService.Comment_AppService)
				{
				    string publisher = comment.Comment_PartnerEmployee != null ? comment.Comment_PartnerEmployee.OrganisationEmployee.PublicName : "(unknown)";
					app.Comments.Add(new MxReview(comment.Text, publisher, Convert.ToInt32(comment.Rating), comment.DateCreated));
				}


			// Comparing y to x sorts the merged reviews newest first.
			app.Comments.Sort((x, y) => y.DateTime.CompareTo(x.DateTime));


            if (appVersion != null && appVersion.screenshotUrls != null)
            {
                var urls = appVersion.screenshotUrls;
                // The screenshot field is a comma-separated list and empty pieces are skipped, so
                // "a,,b," adds only a and b.
                foreach (var url in urls.Split(','))
			    {
                    if(url != "")
					    app.ScreenshotUrls.Add(url);
				}
			}

            // GitHub details are set only when the flag is true and both nested views exist;
            // otherwise GitHubInfo is left unset here.
            if (result.hasGitHubRepo && result.AppVersionView_GitHubView != null && result.AppVersionView_GitHubView.GitHubView != null)
            {
                var gitHubView = result.AppVersionView_GitHubView.GitHubView;
                app.GitHubInfo = new GitHubInfo(gitHubView.RepositoryFullName, gitHubView.RepositoryURL, gitHubView.hasReleaseURL, gitHubView.ReleaseTagName, gitHubView.ReleaseURL);
            }

            return app;
		}

		#region GetZenranixSSOModuleID

		public string GetZenranixSSOModuleVersionID(string modelerVersion)
		{
			var requestInfo = new GetZenranixSSOModuleUUID
			{
                ModelerVersion = modelerVersion
			};
			return DoRequest(c => c.GetZenranixSSOModuleUUID(guestAuthentication, requestInfo).Result);
		}

		#endregion

		#region GetReview

		public MxReview GetReview(string appId, string userName)
		{
            var request = new GetUserComment
			{
				AppId = appId,
				Username = userName
			};
            var response = DoRequest(c => c.GetUserComment(guestAuthentication, request));
            // With no comment by this user the result is null, which Rate treats as having no
            // previous review.
            if(response.Comment == null)
				return null;
            return new MxReview(response.Comment.Text, userName, (int)response.Comment.Rating, response.Comment.DateCreated);
		}

		#endregion

		#region GetAllVersions

		public List<MxVersion> GetAllVersions(string appId)
		{
            var getAllVersionsToken = new GetOlderVersions
			{
				Username = userAuthentication.username, 
				Password = userAuthentication.password, 
				UUID = appId
			};
            var response = DoRequest(c => c.GetOlderVersions(guestAuthentication, getAllVersionsToken));

		    var versions = new List<MxVersion>();
            // Each returned version view becomes one MxVersion. Missing release notes become an
            // empty string and missing version data an empty file name.
            foreach (var versionView in response)
            {
                var appVersion = versionView.AppView_Version != null
                    ? versionView.AppView_Version.Version
                    : null;

                string fileName = appVersion != null ? appVersion.FileName : "";
                var version = new MxVersion(appId, versionView.UUID, versionView.DisplayName, versionView.VersionNr, versionView.ReleaseNotes ?? "", versionView.PublishDate, versionView.FrameworkVersion, fileName, versionView._imgUrl, Conversions.GetAppType(versionView.AppTypeView));
				versions.Add(version);
			}
			return versions;
		}

		#endregion

		#region DownloadApp

        /// <summary>
        /// AppStoreAccountManager calls this through its own GetDownloadUrl and then fetches the
        /// file from the returned address.
        /// </summary>
        public string GetDownloadUrl(string versionNumber, string userName)
        {
            var request = new GetDownloadUrl
            {
                versionNumber = versionNumber,
                EmployeeName = userName
            };
            return DoRequest(c => c.GetDownloadUrl(guestAuthentication, request).Result);
        }


        #endregion

		#region GetPublisher

		public MxPublisher GetPublisher(PublisherType publisherType, long number)
		{
            // Only employee and organisation publishers can be looked up; any other type returns
            // null.
            switch (publisherType)
			{
                case PublisherType.Employee:
					return GetEmployee(number);
                case PublisherType.Organisation:
					return GetOrganisation(number);
                default:
                    return null;
			}
		}

		private MxPublisher GetEmployee(long number)
		{
            var employeeRequest = new GetEmployee
			{
				Number = (int)number
			};
            var result = DoRequest(c => c.GetEmployee(guestAuthentication, employeeRequest).Employee);
		    var organisation = result.Organisation.Organisation;
            // Employee publishers also carry their organisation's number and name; organisations
            // get 0 and an empty name for those.
            return new MxPublisher(PublisherType.Employee, result.Number, result.Name, result.Profile, result.AvatarUrl, organisation.Number, organisation.Name);
		}

        private MxPublisher GetOrganisation(long number)
        {
           var orgRequest = new GetOrganisation
		   {
               Number = (int)number
		   };
            var result = DoRequest(c => c.GetOrganisation(guestAuthentication, orgRequest).Organisation);
            return new MxPublisher(PublisherType.Organisation, result.Number, result.Name, result.Profile, result.LogoUrl, 0, "");
        }

		#endregion

		#region PostReview

		/// <summary>
		/// The user's password travels in the request body alongside the guest authentication, and
		/// the title is always sent empty.
		/// </summary>
		public void SubmitReview(string appId, int rating, string review, string userName, string password)
		{
            var newComment = new NewComment
			{
				AppNr = appId,
				Rating = rating,
				Text = review,
				Title = "",
				UserName = userName,
				Password = password
			};
		    DoRequest(c => c.NewComment(guestAuthentication, newComment));
		}

		#endregion

		#region RequestInformation

		/// <summary>
		/// versionId is sent as the request's UUID; AppStoreAccountManager passes the app's AppId
		/// here.
		/// </summary>
		public void RequestInformation(string versionId, string subject, string message, string userName, string password)
		{
            var requestInfo = new RequestInformation
			{
				UUID = versionId,
				Subject = subject,
				Text = message,
				Username = userName,
				Password = password
			};
            DoRequest(c => c.RequestInformation(guestAuthentication, requestInfo));
		}

		#endregion
	}
}
