/*
 * Paged data sources that feed app store listings. AppStoreDataSource<T> holds the page size and
 * exposes the typed GetObjects through the non-generic IAppStoreDataSource. AppOverviewDataSource
 * builds GetAppsPageCount and GetApps requests from filters fixed at construction plus the modeler
 * version. It sends them through dataManager.DoRequest and turns each returned app view into an
 * MxAppOverview, filling defaults where parts are missing. CategoryDataSource and ObjectDataSource
 * always report one page. A failed app or category fetch is logged and yields an empty list, but a
 * failed page count request propagates.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.AppStoreConnector.AppStoreService;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.AppStoreConnector.DataSources
{
    /// <summary>
    /// The filters are readonly and set once, so every page count and page request from one
    /// instance uses the same type, number, search text, sort and privacy filter.
    /// </summary>
    public class AppOverviewDataSource : AppStoreDataSource<MxAppOverview>
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly AppStoreDataManager dataManager;
        private readonly authentication guestAuthentication;
        /// <summary>
        /// Only fills the Username and Password fields of each request and may be null, in which
        /// case both are sent as null; guestAuthentication is what each call passes as its
        /// authentication argument.
        /// </summary>
        private readonly authentication userAuthentication;
        private readonly GetAppsGetAppsType type;
        private readonly long number;
        private readonly string searchString;
        private readonly GetAppsSortOn sortOn;
        private readonly GetAppsSortOrder sortOrder;
        private readonly PrivacyType privacyType;

        public AppOverviewDataSource(AppStoreDataManager dataManager, authentication guestAuthentication,
            authentication userAuthentication, int pageSize,
            GetAppsGetAppsType type, long number, string searchString, GetAppsSortOn sortOn,
            GetAppsSortOrder sortOrder, PrivacyType privacyType) : base(pageSize)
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
        /// The filter type is converted by member name with Enum.Parse. A GetAppsGetAppsType member
        /// with no same-named GetAppsPageCountGetAppsType member would throw ArgumentException
        /// here. The long number is cast to int.
        /// </summary>
        public override int GetNumberOfPages()
        {
            // Public sets excludePrivate, Company sets excludePublic, and All sets neither. The
            // modeler version's Build component is sent as patch.
            var request =
                new GetAppsPageCount
                {
                    getAppsType = (GetAppsPageCountGetAppsType)Enum.Parse(typeof(GetAppsPageCountGetAppsType), type.ToString()),
                    number = (int)number,
                    searchString = searchString,
                    Username = userAuthentication?.username,
                    Password = userAuthentication?.password,
                    excludePrivate = privacyType == PrivacyType.Public,
                    excludePublic = privacyType == PrivacyType.Company,

                    major = dataManager.ModelerVersion.Major,
                    minor = dataManager.ModelerVersion.Minor,
                    patch = dataManager.ModelerVersion.Build
                };
            request.pageSize = PageSize;
            // No try/catch here, unlike GetObjects, so a failed count request reaches the caller.
            var pageCount = dataManager.DoRequest(c => c.GetAppsPageCount(this.guestAuthentication, request).Result);
            return (int)pageCount;
        }

        /// <summary>
        /// pageNumber is passed through to the request unchecked. PageSize is the value given to
        /// the constructor.
        /// </summary>
        public override IEnumerable<MxAppOverview> GetObjects(int pageNumber)
        {
            var objects = new List<MxAppOverview>();
            var request = new GetApps
            {
                GetAppsType = type,
                number = (int)number,
                searchString = searchString,
                pageSize = PageSize,
                pageNumber = pageNumber,
                sortOn = sortOn,
                sortOrder = sortOrder,

                Username = userAuthentication?.username,
                Password = userAuthentication?.password,
                excludePrivate = privacyType == PrivacyType.Public,
                excludePublic = privacyType == PrivacyType.Company,

                major = dataManager.ModelerVersion.Major,
                minor = dataManager.ModelerVersion.Minor,
                patch = dataManager.ModelerVersion.Build
            };

            // Starts as an empty array so that when the request throws, the error is logged and
            // the method returns an empty list instead of failing.
            var getApps = new GetAppsResponseAppVersionView[] { };
            try
            {
                getApps = dataManager.DoRequest(c => c.GetApps(this.guestAuthentication, request));
            }
            catch (Exception ex)
            {
                logger.ErrorException("An error occurred while getting apps from the Marketplace.", ex);
            }
            foreach (var item in getApps)
            {
                // If the version is missing, the help URL and file name are empty, the support
                // contract is "None" and the publisher type falls back to "Me". If the publisher
                // is missing, its number is 0 and its name is empty.
                var v = item.AppView_Version != null ? item.AppView_Version.Version : null;
                var publisher = item.AppView_Publisher != null ? item.AppView_Publisher.Publisher : null;

                // A missing pricing value counts as Free; a missing app type becomes Module.
                var pricing = item.Pricing ?? GetAppsResponseAppVersionViewPricing.Free;

                var helpUrl = v != null ? v.WebsiteUrl : "";

                var supportContract = v != null ? Conversions.GetSupportType(v.SupportContract) : "None";
                var publishedBy = v != null ? v.PublishedByType.ToString() ?? "" : "Me";
                var fileName = v != null ? v.FileName : "";

                var publisherNr = publisher != null ? publisher.Number : 0;
                var publisherFullName = publisher != null ? publisher.PublicName : "";
                var appType = item.AppTypeView == null
                    ? AppType.Module
                    : Conversions.GetAppType(item.AppTypeView.Value);

                // The int cast truncates the average rating, so 3.9 becomes 3. Missing download
                // and review counts become 0.
                var overview = new MxAppOverview(
                    item.UUID,
                    item.LogoUrl,
                    item.DisplayName,
                    item.Description,
                    helpUrl,
                    Conversions.GetPricingType(pricing),
                    supportContract,
                    appType,
                    item.NrOfDownloads ?? 0,
                    item.NrOfReviews ?? 0,
                    (int)(item.AvgRating ?? 0),
                    Conversions.GetPublisherType(publishedBy),
                    publisherNr,
                    publisherFullName,
                    fileName,
                    item.PrivateApp);

                if (item.AppView_Subcategory != null)
                {
                    foreach (var resultItem in item.AppView_Subcategory)
                    {
                        overview.AddSubcategory(resultItem.Number, resultItem.FullName);
                    }
                }

                if (item.AppView_Tag != null)
                {
                    foreach (var resultItem in item.AppView_Tag)
                    {
                        // Tags without a number are skipped; subcategories are added as they come.
                        if (resultItem.Number != null)
                        {
                            overview.AddTag(resultItem.Number.Value, resultItem.Caption);
                        }
                    }
                }

                objects.Add(overview);
            }

            return objects;
        }
    }

    /// <summary>
    /// PageSize can only be set by the constructor. The explicit interface method returns the same
    /// typed sequence as IEnumerable.
    /// </summary>
    public abstract class AppStoreDataSource<T> : IAppStoreDataSource
    {
        public int PageSize { get; private set; }

        public AppStoreDataSource(int pageSize)
        {
            this.PageSize = pageSize;
        }

        public abstract int GetNumberOfPages();

        public abstract IEnumerable<T> GetObjects(int pageNumber);

        System.Collections.IEnumerable IAppStoreDataSource.GetObjects(int pageNumber)
        {
            return GetObjects(pageNumber);
        }
    }

    /// <summary>
    /// Passes page size 0 and reports one page. GetObjects ignores pageNumber and sends an empty
    /// GetCategories request, dropping subcategories that have no number.
    /// </summary>
    public class CategoryDataSource : AppStoreDataSource<MxCategory>
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        readonly AppStoreDataManager dataManager;
        readonly authentication authentication;

        public CategoryDataSource(AppStoreDataManager dataManager, authentication authentication) : base(0)
        {
            this.dataManager = dataManager;
            this.authentication = authentication;
        }

        public override int GetNumberOfPages()
        {
            return 1;
        }

        public override IEnumerable<MxCategory> GetObjects(int pageNumber)
        {
            List<MxCategory> objects = new List<MxCategory>();
            var getCategories = new GetCategoriesResponseCategory[] { };
            try
            {
                getCategories = dataManager.DoRequest(c => c.GetCategories(authentication, new GetCategories()));
            }
            catch (Exception ex)
            {
                logger.ErrorException("An error occurred while getting categories from the Marketplace.", ex);
            }
            foreach (var item in getCategories)
            {
                MxCategory cat = new MxCategory(item.Number, item.Name, item.Category.ToString());
                if (item.Subcategories != null)
                {
                    foreach (var resultItem in item.Subcategories)
                    {
                        if (resultItem.Number.HasValue)
                        {
                            cat.AddSubcategory(new MxSubcategory(resultItem.Number.Value, resultItem.Name));
                        }
                    }
                }
                objects.Add(cat);
            }
            return objects;
        }
    }

    /// <summary>
    /// Reports a single page. Each GetObjects call invokes the delegate again, ignoring pageNumber
    /// and keeping no cache.
    /// </summary>
    public class ObjectDataSource<T> : AppStoreDataSource<T>
    {
        private readonly Func<IEnumerable<T>> getObjects;

        public ObjectDataSource(Func<IEnumerable<T>> getObjects) : base(0)
        {
            this.getObjects = getObjects;
        }

        public override int GetNumberOfPages()
        {
            return 1;
        }

        public override IEnumerable<T> GetObjects(int pageNumber)
        {
            return this.getObjects();
        }
    }
}
