/*
 * Provides paged sources of App Store objects behind the non-generic IAppStoreDataSource
 * interface. AppStoreDataSource<T> holds the page size and forwards the untyped GetObjects to the
 * typed one. AppOverviewDataSource asks the service, through AppStoreDataManager.DoRequest, for a
 * page count and then for one page of apps at a time. It converts each result with Conversions
 * into an MxAppOverview carrying its subcategories and tags. CategoryDataSource fetches the whole
 * category tree as a single page, and ObjectDataSource wraps any delegate as a single page. When a
 * fetch in GetObjects fails, the error is logged and the method returns an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WindowsShell.AppStoreService;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Base for every source here: subclasses supply the page count and the objects of one page.
    /// </summary>
    public abstract class AppStoreDataSource<T> : IAppStoreDataSource
    {
        public AppStoreDataSource(int pageSize)
        {
            PageSize = pageSize;
        }

        /// <summary>
        /// Number of items requested per page. The single-page sources pass 0 because they never
        /// send it to the service.
        /// </summary>
        public int PageSize { get; private set; }

        public abstract int GetNumberOfPages();
        public abstract IEnumerable<T> GetObjects(int pageNumber);

        /// <summary>
        /// Explicit implementation, so callers that hold only IAppStoreDataSource receive the typed
        /// sequence as a plain IEnumerable. It returns the same object that the typed method
        /// returns.
        /// </summary>
        IEnumerable IAppStoreDataSource.GetObjects(int pageNumber)
        {
            return GetObjects(pageNumber);
        }
    }

    /// <summary>
    /// Pages through the service's app list for one fixed query. List kind, number, search text,
    /// sort and privacy filter are set at construction and resent with every request.
    /// </summary>
    public class AppOverviewDataSource : AppStoreDataSource<MxAppOverview>
    {
        private readonly AppStoreDataManager dataManager;
        /// <summary>
        /// Every call carries both credentials. guestAuthentication goes as the service's
        /// authentication argument, and the user's name and password go inside the request body.
        /// </summary>
        private readonly authentication guestAuthentication;
        private readonly authentication userAuthentication;
        private readonly GetAppsType type;
        private readonly long number;
        private readonly string searchString;
        private readonly GetAppsSortOn sortOn;
        private readonly GetAppsSortOrder sortOrder;
        private readonly PrivacyType privacyType;

        public AppOverviewDataSource(AppStoreDataManager dataManager, authentication guestAuthentication, authentication userAuthentication, int pageSize, GetAppsType type, long number, string searchString, GetAppsSortOn sortOn, GetAppsSortOrder sortOrder, PrivacyType privacyType)
            : base(pageSize)
        {
            this.dataManager = dataManager;
            this.guestAuthentication = guestAuthentication;
            this.userAuthentication = userAuthentication;
            this.type = type;
            this.number = number;
            this.searchString = searchString;
            this.sortOn = sortOn;
            this.sortOrder = sortOrder;
            this.privacyType = privacyType;
        }

        /// <summary>
        /// Maps the list kind onto the page-count enum by member name with Enum.Parse, which throws
        /// ArgumentException if that name has no match. The count comes back through the call's
        /// Result and is cast to int. Unlike GetObjects, this method does not catch a failed
        /// request, so the exception reaches the caller.
        /// </summary>
        public override int GetNumberOfPages()
        {
            // number is narrowed from long to int, so values outside int range do not survive the
            // cast. At most one exclude flag is set: Public excludes private apps, Company
            // excludes public ones, and any other PrivacyType sends both as false.
            var request = new GetAppsPageCount
                          {
                              getAppsType = (GetAppsPageCountGetAppsType)Enum.Parse(typeof(GetAppsPageCountGetAppsType), type.ToString()),
                              number = (int)number,
                              searchString = searchString,
                              Username = userAuthentication.username,
                              Password = userAuthentication.password,
                              excludePrivate = privacyType == PrivacyType.Public,
                              excludePublic = privacyType == PrivacyType.Company
                          };

            request.pageSize = PageSize;

            return (int)dataManager.DoRequest(c => c.GetAppsPageCount(guestAuthentication, request).Result);
        }

        /// <summary>
        /// Builds one page. pageNumber is sent as given and is never checked against
        /// GetNumberOfPages.
        /// </summary>
        public override IEnumerable<MxAppOverview> GetObjects(int pageNumber)
        {
            var apps = new List<MxAppOverview>();
            // Starts empty, so a failed request is logged and leaves nothing to loop over. The
            // method then returns an empty list instead of throwing.
            GetAppsResponseApps[] response = new GetAppsResponseApps[0];

            // Carries the same filters and credentials as the page-count request, plus the page
            // number and sort settings.
            var request = new GetApps
                          {
                              type = type,
                              number = (int)number,
                              searchString = searchString,
                              pageSize = PageSize,
                              pageNumber = pageNumber,
                              sortOn = sortOn,
                              sortOrder = sortOrder,
                              Username = userAuthentication.username,
                              Password = userAuthentication.password,
                              excludePrivate = privacyType == PrivacyType.Public,
                              excludePublic = privacyType == PrivacyType.Company
                          };
            try
            {
                response = dataManager.DoRequest(c => c.GetApps(guestAuthentication, request));
            }
            catch (Exception ex)
            {
                LoggerUtil.ErrorException(logger, "An error occurred while getting apps from the App Store.", ex);
            }

            foreach (GetAppsResponseApps res in response)
            {
                // The version and publisher views may be missing. Each derived field then takes a
                // fixed default: empty website and file name, support "None", publisher number 0
                // with an empty name, and published-by "Me", which GetPublisherType turns into
                // Employee.
                var version = res.AppView_Version != null ? res.AppView_Version.Version : null;
                var publisher = res.AppView_Publisher != null ? res.AppView_Publisher.Publisher : null;
                var price = res.Pricing;

                var versionWebsiteUrl = version != null ? version.WebsiteUrl : "";
                var versionSupportType = version != null ? Conversions.GetSupportType(version.SupportContract) : "None";
                // The published-by value is turned into text so that GetPublisherType can compare
                // it with "Me".
                var versionPublishedByType = version != null ? version.PublishedByType.ToString() : "Me";
                var versionFileName = version != null ? version.FileName : "";

                var publisherNumber = publisher != null ? publisher.Number : 0;
                var publisherPublicName = publisher != null ? publisher.PublicName : "";

                // AvgRating is cast to int to fit the constructor's rating parameter.
                var app = new MxAppOverview(res.UUID, res.LogoUrl, res.DisplayName, res.Description, versionWebsiteUrl, Conversions.GetPricingType(price), versionSupportType,
                                    Conversions.GetAppType(res.AppTypeView), res.NrOfDownloads, res.NrOfReviews, (int)res.AvgRating, Conversions.GetPublisherType(versionPublishedByType), publisherNumber, publisherPublicName, versionFileName, res.PrivateApp);


                // The subcategory and tag arrays may be null. A null array is skipped, so the app
                // keeps its empty list.
                if (res.AppView_Subcategory != null)
                {
                    foreach (var subcategory in res.AppView_Subcategory)
                    {
                        app.AddSubcategory(subcategory.Number, subcategory.FullName);
                    }
                }

                if (res.AppView_Tag != null)
                {
                    foreach (var tag in res.AppView_Tag)
                    {
                        app.AddTag(tag.Number, tag.Caption);
                    }
                }

                apps.Add(app);
            }

            return apps;
        }

        /// <summary>
        /// Shared by all instances and used only to log failed app fetches.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

    }

    /// <summary>
    /// Serves the whole category tree as a single page, using one credential for the request.
    /// </summary>
    public class CategoryDataSource : AppStoreDataSource<MxCategory>
    {
        private readonly AppStoreDataManager dataManager;
        private readonly authentication authentication;

        /// <summary>
        /// Page size is 0 because categories are never paged.
        /// </summary>
        public CategoryDataSource(AppStoreDataManager dataManager, authentication authentication)
            : base(0)
        {
            this.dataManager = dataManager;
            this.authentication = authentication;
        }

        /// <summary>
        /// Always reports one page. GetObjects ignores the page number and returns every category.
        /// </summary>
        public override int GetNumberOfPages()
        {
            return 1;
        }

        public override IEnumerable<MxCategory> GetObjects(int pageNumber)
        {
            var categories = new List<MxCategory>();
            GetCategoriesResponseCategory[] response = new GetCategoriesResponseCategory[0];
            try
            {
                // If the request fails, the error is logged and the empty array stays, which gives
                // an empty category list.
                response = dataManager.DoRequest(c => c.GetCategories(authentication, new GetCategories()));
            }
            catch (Exception ex)
            {
                LoggerUtil.ErrorException(logger, "An error occurred while getting categories from the App Store.", ex);
            }

            foreach (GetCategoriesResponseCategory category in response)
            {
                // The category's Category value is kept as text through ToString.
                var cat = new MxCategory(category.Number, category.Name, category.Category.ToString());

                // When a category's subcategory list comes back null, the category keeps its empty
                // list.
                if (category.Subcategories != null)
                {
                    foreach (var subcategory in category.Subcategories)
                    {
                        cat.AddSubcategory(new MxSubcategory(subcategory.Number, subcategory.Name));
                    }    
                }

                categories.Add(cat);
            }
            
            return categories;
        }

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Adapts any delegate to the data source interface as a single page with page size 0.
    /// </summary>
    public class ObjectDataSource<T> : AppStoreDataSource<T>
    {
        private readonly Func<IEnumerable<T>> getObjects;

        public ObjectDataSource(Func<IEnumerable<T>> getObjects)
            : base(0)
        {
            this.getObjects = getObjects;
        }

        public override int GetNumberOfPages()
        {
            return 1;
        }

        /// <summary>
        /// Invokes the delegate on every call and ignores pageNumber, so each call sees whatever
        /// the delegate returns at that moment. Exceptions from the delegate are not caught.
        /// </summary>
        public override IEnumerable<T> GetObjects(int pageNumber)
        {
            return getObjects();
        }
    }
}
