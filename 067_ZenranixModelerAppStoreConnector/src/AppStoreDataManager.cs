/*
 * Wraps the Marketplace SOAP service and a separate packages API, turning their replies into the
 * Modeler's app, version, review and publisher objects. Every SOAP call goes through DoRequest,
 * which builds a new client from the endpoint configuration named by serviceName and disposes it
 * afterwards. Credentials come from the getAppStoreUser delegate and are rebuilt on each read of
 * UserAuthentication, so a sign-in or sign-out is seen by the next request. The data source
 * factories only choose the query settings for AppOverviewDataSource, while GetAppAsync combines a
 * SOAP app view with the app number from the packages API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.ServiceModel;
using System.Threading.Tasks;
using Zenranix.Modeler.AppStoreConnector.DataSources;
using Zenranix.Modeler.AppStoreConnector.AppStoreService;
using Zenranix.Modeler.AppStoreConnector.PackagesApi;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Version = System.Version;

namespace Zenranix.Modeler.AppStoreConnector
{
	public class AppStoreDataManager
	{
		public const string CONNECTION_ERROR = "Unable to connect to the Zenranix Marketplace.";
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
		private readonly IAppStoreClientFactory appStoreClientFactory;
		/// <summary>
		/// Called on every read of UserAuthentication rather than once, so the current user is
		/// never cached by this class.
		/// </summary>
		private readonly Func<Zenranix.Modeler.Utility.Option<AppStoreUser>> getAppStoreUser;
		private readonly string serviceName;
		/// <summary>
		/// Page size for every listing data source except the top apps list, which uses a fixed 10.
		/// </summary>
		private readonly int pageSize;

		public AppStoreDataManager(IAppStoreClientFactory appStoreClientFactory, Func<Zenranix.Modeler.Utility.Option<AppStoreUser>> getAppStoreUser, Version modelerVersion, string serviceName, int pageSize)
		{
			this.appStoreClientFactory = appStoreClientFactory;
			this.getAppStoreUser = getAppStoreUser;
			ModelerVersion = modelerVersion;
			this.serviceName = serviceName;
			this.pageSize = pageSize;
		}

		/// <summary>
		/// Each read calls the delegate again and builds a new authentication object with the
		/// password unwrapped from its SecureString into plain text.
		/// </summary>
		private authentication UserAuthentication
		{
			get
			{
				var appStoreUser = getAppStoreUser();
				// Returns null when no user is signed in.
				return !appStoreUser.HasValue ? null : new authentication()
				{
					username = appStoreUser.Value.UserName,
					password = appStoreUser.Value.Password.ToUnsecuredString()
				};
			}
		}

		public Version ModelerVersion { get; }

		/// <summary>
		/// The client is created and disposed within this one call, so no channel is shared between
		/// requests; the caller's lambda must finish all use of the client before returning.
		/// </summary>
		public TResult DoRequest<TResult>(Func<AppStoreServiceMx6_2PortTypeClient, TResult> action)
		{
			using (var client = new AppStoreServiceMx6_2PortTypeClient(serviceName))
			{
				try
				{
					return action(client);
				}
				catch
				{
					// A faulted channel cannot be closed cleanly; aborting it lets disposal complete
					// quietly so the original error reaches the caller.
					client.Abort();
					throw;
				}
			}
		}

		public string AppStoreLocation
		{
			get
			{
				var url = DoRequest(c => c.Endpoint.Address.Uri.AbsoluteUri);
				return url.Substring(0, url.IndexOf("/ws/", StringComparison.Ordinal)+1);
			}
		}
#region DataSources
		public CategoryDataSource GetCategoryDataSource()
		{
			return new CategoryDataSource(this, UserAuthentication);
		}

		/// <summary>
		/// Lists apps of every category, newest first, using the configured page size.
		/// </summary>
		public AppOverviewDataSource GetNewAppsDataSource(PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, pageSize, GetAppsGetAppsType.All, 0, "", GetAppsSortOn.Date, GetAppsSortOrder.Desc, privacyType);
		}

		public AppOverviewDataSource GetNewAppsDataSource(MxCategory category, PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, pageSize, GetAppsGetAppsType.Category, category.Number, "", GetAppsSortOn.Date, GetAppsSortOrder.Desc, privacyType);
		}

		public AppOverviewDataSource GetNewAppsDataSource(MxSubcategory subcategory, PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, pageSize, GetAppsGetAppsType.Subcategory, subcategory.Number, "", GetAppsSortOn.Date, GetAppsSortOrder.Desc, privacyType);
		}

		/// <summary>
		/// Unlike GetNewAppsDataSource for a subcategory, this sorts by name in ascending order.
		/// </summary>
		public AppOverviewDataSource GetAppsDataSource(MxSubcategory subcategory, PrivacyType privacyType)
		{
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, pageSize, GetAppsGetAppsType.Subcategory, subcategory.Number, "", GetAppsSortOn.Name, GetAppsSortOrder.Asc, privacyType);
		}

		/// <summary>
		/// Publisher listings ignore privacy and always pass PrivacyType.All.
		/// </summary>
		public AppOverviewDataSource GetPublisherAppsDataSource(long publisherId)
		{
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, pageSize, GetAppsGetAppsType.Publisher, publisherId, "", GetAppsSortOn.Name, GetAppsSortOrder.Asc, PrivacyType.All);
		}

		public AppOverviewDataSource GetAppsDataSource(MxTag tag)
		{
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, pageSize, GetAppsGetAppsType.Tag, tag.Number, "", GetAppsSortOn.Name, GetAppsSortOrder.Asc, PrivacyType.All);
		}

		public AppOverviewDataSource GetAppsDataSource(string searchString)
		{
			// Search passes 0 as the id and ranks results by download count, highest first.
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, pageSize, GetAppsGetAppsType.Search, 0, searchString, GetAppsSortOn.NumberOfDownloads, GetAppsSortOrder.Desc, PrivacyType.All);
		}

		public AppOverviewDataSource GetTopFreeAppsDataSource(PrivacyType privacyType)
		{
			// Lists apps by download count with a fixed page size of 10 instead of the configured
			// one.
			return new AppOverviewDataSource(this, UserAuthentication, UserAuthentication, 10, GetAppsGetAppsType.All, 0, "", GetAppsSortOn.NumberOfDownloads, GetAppsSortOrder.Desc, privacyType);
		}
#endregion

		public async Task<MxApp> GetAppAsync(string appId)
		{
			// The Modeler version is sent so the service can pick a matching app version; for
			// 9.24.3 this sends major 9, minor 24 and patch 3, taken from the Build field.
			var getApp = new GetApp
			{
				UUID = appId,
				Username = UserAuthentication?.username,
				Password = UserAuthentication?.password,
				major = ModelerVersion.Major,
				minor = ModelerVersion.Minor,
				patch = ModelerVersion.Build
			};

			var appResult = DoRequest(client => client.GetApp(UserAuthentication, getApp).AppVersionView);
			// A missing view is logged and reported as null rather than thrown, so callers must
			// check for null.
			if (appResult == null)
			{
				logger.Log(LogLevel.Warning, $"Failed to retrieve information from the Marketplace. The requested UUID is: '{appId}`.");
				return null;
			}

			// App services get app number 0 without a call to the packages API; all other app
			// types take it from the package version info, and a failure there is passed on as a
			// failed Result.
			async Task<Result<int>> GetAppNumberAsync()
			{
				if (appResult.AppTypeView == GetAppResponseAppVersionViewAppTypeView.AppService)
					return 0;

				var versionInfoResult = await GetPackageVersionInfoAsync(appId);
				if (versionInfoResult.Failed)
					return Result.Failure<int>(versionInfoResult.Exception, versionInfoResult.ErrorMessage);

				return versionInfoResult.Value.App.AppNumber;
			}

			// The version may be absent, so each field derived from it has a fallback: "(unknown)"
			// framework, "None" support, "Me" publisher type and an empty file name.
			var version = appResult.AppView_Version?.Version;
			var publisher = appResult.AppView_Publisher.Publisher;
			var pricing = appResult.Pricing;
			var frameworkVersion = version != null ? version.Version_Framework.Framework.Version : "(unknown)";
			var supportType = version != null ? Conversions.GetSupportType(version.SupportContract) : "None";

			string publisherType = version == null ? "Me" : version.PublishedByType.ToString();
			var fileName = version != null ? version.FileName : "";

			// The only await in this method; the SOAP GetApp call above runs synchronously. A
			// failed lookup is logged and the whole result becomes null.
			var appNumberResult = await GetAppNumberAsync();
			if (appNumberResult.Failed)
			{
				logger.Log(LogLevel.Warning, appNumberResult.ErrorMessage, appNumberResult.Exception);
				return null;
			}

			var mxApp = new MxApp(
				appResult.UUID,
				appResult.VersionNr,
				appResult.LogoUrl,
				appResult.DisplayName,
				appResult.Description,
				"",
				Conversions.GetPricingType(pricing),
				supportType,
				Conversions.GetAppType(appResult.AppTypeView),
				frameworkVersion,
				appResult.NrOfDownloads,
				Convert.ToInt32(appResult.NrOfReviews),
				Convert.ToInt32(appResult.AvgRating),
				appResult.PublishDate,
				Conversions.GetPublisherType(publisherType),
				publisher.Number,
				publisher.PublicName,
				fileName,
				appResult.DocumentationURL,
				appResult.ReleaseNotes,
				appResult.PrivateApp,
				appNumberResult.Value);

			if (appResult.AppView_Tag != null)
				foreach (var tag in appResult.AppView_Tag)
					mxApp.AddTag(tag.Number, tag.Caption);

			if (appResult.AppView_Subcategory != null)
				foreach (var subcategory in appResult.AppView_Subcategory)
					mxApp.AddSubcategory(subcategory.Number, subcategory.FullName);

			// Reviews of the app and of its app service are merged into one list; authors without
			// an employee record are shown as "(unknown)".
			if (version?.Version_App.App.Comment_App != null)
				foreach (var comment in version.Version_App.App.Comment_App)
				{
					var name = comment.Comment_PartnerEmployee != null ? comment.Comment_PartnerEmployee.OrganisationEmployee.PublicName : "(unknown)";
					mxApp.Comments.Add(new MxReview(comment.Text, name, Convert.ToInt32(comment.Rating), comment.DateCreated));
				}

			var serviceVersion = appResult.AppView_ServiceVersion?.ServiceVersion;
			if (serviceVersion?.ServiceVersion_AppService?.AppService.Comment_AppService != null)
				foreach (var comment in serviceVersion.ServiceVersion_AppService.AppService.Comment_AppService)
				{
					var name = comment.Comment_PartnerEmployee != null ? comment.Comment_PartnerEmployee.OrganisationEmployee.PublicName : "(unknown)";
					mxApp.Comments.Add(new MxReview(comment.Text, name, Convert.ToInt32(comment.Rating), comment.DateCreated));
				}

			// Comparing y to x sorts newest first.
			mxApp.Comments.Sort((x, y) => y.DateTime.CompareTo(x.DateTime));

			// The URLs arrive as one comma-separated string; empty pieces are skipped, so "a,,b,"
			// yields "a" and "b". Pieces are not trimmed.
			if (version?.screenshotUrls != null)
				foreach (var screenshotUrl in version.screenshotUrls.Split(','))
					if (screenshotUrl != "")
						mxApp.ScreenshotUrls.Add(screenshotUrl);

			// GitHub details are set only when the flag is true and the view is present.
			if (appResult.hasGitHubRepo)
			{
				if (appResult.AppVersionView_GitHubView?.GitHubView != null)
				{
					var gitHubView = appResult.AppVersionView_GitHubView.GitHubView;
					mxApp.GitHubInfo = new GitHubInfo(gitHubView.RepositoryFullName, gitHubView.RepositoryURL, gitHubView.hasReleaseURL, gitHubView.ReleaseTagName, gitHubView.ReleaseURL);
				}
			}

			var contentSupportType = appResult.AppVersionView_ContentSupportType?.ContentSupportType;
			if (contentSupportType!=null)
				mxApp.ContentSupportType = new ContentSupportType{Name = contentSupportType.Name, Color = contentSupportType.Color, Link = contentSupportType.Link };

			// Only the first relevant version is kept.
			var relevantVersion = appResult.AppVersionView_RelevantAppVersionView?.FirstOrDefault();
			if (relevantVersion != null)
				mxApp.RelevantVersion = new RelevantVersion(relevantVersion.UUID, relevantVersion.FrameworkVersion);

			return mxApp;
		}

		/// <summary>
		/// A new packages API client is created from the factory for each call.
		/// </summary>
		public Task<Result<PackageVersionInfo>> GetPackageVersionInfoAsync(string uuid)
		{
			var packageApiClient = appStoreClientFactory.Create();
			return packageApiClient.GetVersionAsync(uuid);
		}

		public Task<Result> DownloadAsync(string uuid, string targetFilePath)
		{
			var packageApiClient = appStoreClientFactory.Create();
			return packageApiClient.DownloadAsync(uuid, targetFilePath);
		}

		public MxReview GetReview(string appId, string userName)
		{
			var getUserComment = new GetUserComment
			{
				AppId = appId,
				Username = userName
			};
			var comment = DoRequest(c => c.GetUserComment(UserAuthentication, getUserComment));

			// Returns null when the user has no comment on this app.
			return comment.Comment == null ? null : new MxReview(comment.Comment.Text, userName, (int)comment.Comment.Rating, comment.Comment.DateCreated);
		}

		public List<MxVersion> GetAllVersions(string appId)
		{
			var getAllVersionsToken = new GetOlderVersions
			{
				Username = UserAuthentication?.username,
				Password = UserAuthentication?.password,
				UUID = appId
			};

			var appVersionViews = DoRequest(c => c.GetOlderVersions(UserAuthentication, getAllVersionsToken));

			// One MxVersion per returned view, in the order the service returns them; missing
			// release notes become an empty string.
			var versions = new List<MxVersion>();
			foreach (var version in appVersionViews)
			{
				var appVersion = version.AppView_Version?.Version;
				var fileName = appVersion != null ? appVersion.FileName : "";
				var mxversion = new MxVersion(
					appId,
					version.UUID,
					version.DisplayName,
					version.VersionNr,
					version.ReleaseNotes ?? "",
					version.PublishDate,
					version.FrameworkVersion,
					fileName,
					version._imgUrl,
					Conversions.GetAppType(version.AppTypeView));

				versions.Add(mxversion);
			}
			return versions;
		}

		public string GetDownloadUrl(string versionNumber, string userName)
		{
			var request = new GetDownloadUrl
			{
				versionNumber = versionNumber,
				EmployeeName = userName
			};

			// Returns the Result string from the service response as is.
			return DoRequest(c => c.GetDownloadUrl(UserAuthentication, request).Result);
		}

		public MxPublisher GetPublisher(PublisherType publisherType, long number)
		{
			// Only employees and organisations are resolved; any other type returns null without a
			// service call.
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
			// The request field takes an int, so the long number is narrowed with a cast.
			var getEmployee = new GetEmployee
			{
				Number = (int)number
			};

			var employee = DoRequest(c => c.GetEmployee(UserAuthentication, getEmployee).Employee);
			var organisation = employee.Organisation.Organisation;

			// An employee publisher also carries its organisation's number and name; organisation
			// publishers get 0 and an empty string for these.
			return new MxPublisher(PublisherType.Employee, employee.Number, employee.Name, employee.Profile, employee.AvatarUrl, organisation.Number, organisation.Name);
		}

		private MxPublisher GetOrganisation(long number)
		{
			var getOrganisation = new GetOrganisation
			{
				Number = (int)number
			};

			var organisation = DoRequest(c => c.GetOrganisation(UserAuthentication, getOrganisation).Organisation);

			return new MxPublisher(PublisherType.Organisation, organisation.Number, organisation.Name, organisation.Profile, organisation.LogoUrl, 0, "");
		}

		/// <summary>
		/// The password passed in is put into the request body in plain text, while the request's
		/// authentication comes from the signed-in user; the service's response is discarded.
		/// </summary>
		public void SubmitReview(string appId, int rating, string review, string userName, SecureString password)
		{
			var newComment = new NewComment
			{
				AppNr = appId,
				Rating = rating,
				Text = review,
				Title = "",
				UserName = userName,
				Password = password.ToUnsecuredString()
			};

			DoRequest(c => c.NewComment(UserAuthentication, newComment));
		}

		public void RequestInformation(string versionId, string subject, string message, string userName, SecureString password)
		{
			var requestInfo = new RequestInformation
			{
				UUID = versionId,
				Subject = subject,
				Text = message,
				Username = userName,
				Password = password.ToUnsecuredString()
			};

			// As with SubmitReview, the response is ignored and only an exception signals failure.
			DoRequest(c => c.RequestInformation(UserAuthentication, requestInfo));
		}
	}
}
