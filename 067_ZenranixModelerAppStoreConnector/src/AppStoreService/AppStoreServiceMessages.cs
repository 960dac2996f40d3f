// The message contracts of the App Store SOAP service (urn:AppStore) that AppStoreServiceMx6_2PortTypeClient
// sends and reads: a request wrapper with the authentication header and the body, a response wrapper with the result.
// The service itself is an outside server; only the shapes the client code uses are written here.
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService
{
    public partial class authentication
    {
        /// <summary>
        /// Sent as the header part of every request wrapper below; each request class pairs one of
        /// these with an operation body.
        /// </summary>
        public string username;
        public string password;
    }

    /// <summary>
    /// Every request class has this shape: the shared authentication header plus a body field named
    /// and typed after the operation. Here that body is GetCategories, which has no fields of its
    /// own.
    /// </summary>
    public class GetCategoriesRequest
    {
        public authentication authentication;

        public GetCategories GetCategories;
    }

    /// <summary>
    /// Array replies keep the list in a field with a 1 suffix, because C# does not allow a member
    /// to share the name of its enclosing class.
    /// </summary>
    public class GetCategoriesResponse
    {
        public GetCategoriesResponseCategory[] GetCategoriesResponse1;
    }

    public class GetOlderVersionsRequest
    {
        public authentication authentication;

        public GetOlderVersions GetOlderVersions;
    }

    public class GetOlderVersionsResponse
    {
        /// <summary>
        /// Holds one entry per older version, each with its version number, release notes and
        /// publish date.
        /// </summary>
        public GetOlderVersionsResponseAppVersionViews[] GetOlderVersionsResponse1;
    }

    public class GetAppRequest
    {
        public authentication authentication;

        public GetApp GetApp;
    }

    /// <summary>
    /// For single-object replies the suffix moves to the wrapper class instead. GetAppResponse is
    /// already the body type's name, so the wrapper becomes GetAppResponse1 and its field keeps the
    /// plain name.
    /// </summary>
    public class GetAppResponse1
    {
        public GetAppResponse GetAppResponse;
    }

    public class GetOrganisationRequest
    {
        public authentication authentication;

        public GetOrganisation GetOrganisation;
    }

    public class GetOrganisationResponse1
    {
        public GetOrganisationResponse GetOrganisationResponse;
    }

    public class GetEmployeeRequest
    {
        public authentication authentication;

        public GetEmployee GetEmployee;
    }

    public class GetEmployeeResponse1
    {
        public GetEmployeeResponse GetEmployeeResponse;
    }

    public class GetDownloadUrlRequest
    {
        public authentication authentication;

        /// <summary>
        /// The body names the version as a string, unlike the three int fields used by GetApp.
        /// </summary>
        public GetDownloadUrl GetDownloadUrl;
    }

    public class GetDownloadUrlResponse1
    {
        public GetDownloadUrlResponse GetDownloadUrlResponse;
    }

    public class RequestInformationRequest
    {
        public authentication authentication;

        public RequestInformation RequestInformation;
    }

    public class RequestInformationResponse1
    {
        public RequestInformationResponse RequestInformationResponse;
    }

    /// <summary>
    /// Posting a review: the body carries the rating, text and title together with a user name and
    /// password.
    /// </summary>
    public class NewCommentRequest
    {
        public authentication authentication;

        public NewComment NewComment;
    }

    public class NewCommentResponse1
    {
        public NewCommentResponse NewCommentResponse;
    }

    public class GetUserCommentRequest
    {
        public authentication authentication;

        public GetUserComment GetUserComment;
    }

    public class GetUserCommentResponse1
    {
        public GetUserCommentResponse GetUserCommentResponse;
    }

    public class GetExamplesCategoryRequest
    {
        public authentication authentication;

        public GetExamplesCategory GetExamplesCategory;
    }

    public class GetExamplesCategoryResponse1
    {
        public GetExamplesCategoryResponse GetExamplesCategoryResponse;
    }

    public class GetAppsPageCountRequest
    {
        public authentication authentication;

        public GetAppsPageCount GetAppsPageCount;
    }

    public class GetAppsPageCountResponse1
    {
        public GetAppsPageCountResponse GetAppsPageCountResponse;
    }

    public class GetAppsRequest
    {
        public authentication authentication;

        public GetApps GetApps;
    }

    public class GetAppsResponse
    {
        /// <summary>
        /// Like GetCategoriesResponse, a list reply whose array sits in the field with the 1
        /// suffix.
        /// </summary>
        public GetAppsResponseAppVersionView[] GetAppsResponse1;
    }

    public class GetExampleProjectDownloadUrlRequest
    {
        public authentication authentication;

        public GetExampleProjectDownloadUrl GetExampleProjectDownloadUrl;
    }

    public class GetExampleProjectDownloadUrlResponse1
    {
        public GetExampleProjectDownloadUrlResponse GetExampleProjectDownloadUrlResponse;
    }

    public class GetZenranixSSOModuleUUIDRequest
    {
        public authentication authentication;

        public GetZenranixSSOModuleUUID GetZenranixSSOModuleUUID;
    }

    public class GetZenranixSSOModuleUUIDResponse1
    {
        public GetZenranixSSOModuleUUIDResponse GetZenranixSSOModuleUUIDResponse;
    }

    public class GetAppByKeyRequest
    {
        public authentication authentication;

        public GetAppByKey GetAppByKey;
    }

    public class GetAppByKeyResponse1
    {
        public GetAppByKeyResponse GetAppByKeyResponse;
    }

    public class GetLayoutsCategoryRequest
    {
        public authentication authentication;

        public GetLayoutsCategory GetLayoutsCategory;
    }

    public class GetLayoutsCategoryResponse1
    {
        public GetLayoutsCategoryResponse GetLayoutsCategoryResponse;
    }

    public partial class GetApp
    {
        /// <summary>
        /// The single-app request names the app by UUID. Like several bodies here, it also carries
        /// the user name and password in the body, not only in the header.
        /// </summary>
        public string UUID;
        public string Username;
        public string Password;
        /// <summary>
        /// A version is split over three ints: 9.24.0 goes out as major 9, minor 24 and patch 0. A
        /// text form must be parsed into these fields first.
        /// </summary>
        public int major;
        public int minor;
        public int patch;
    }

    public partial class GetAppByKey
    {
    }

    public partial class GetAppByKeyResponse
    {
    }

    public partial class GetAppResponse
    {
        /// <summary>
        /// The whole app view sits in this one field; GetAppResponseAppVersionView holds its
        /// contents.
        /// </summary>
        public GetAppResponseAppVersionView AppVersionView;
    }

    public partial class GetApps
    {
        /// <summary>
        /// This field is spelled with an upper-case GetAppsType here, while GetAppsPageCount spells
        /// its type field getAppsType.
        /// </summary>
        public GetAppsGetAppsType GetAppsType;
        public int number;
        public string searchString;
        /// <summary>
        /// pageNumber picks which page of pageSize apps comes back.
        /// </summary>
        public int pageSize;
        public int pageNumber;
        /// <summary>
        /// The sort field and the sort direction are enums, so only their defined values can be
        /// sent.
        /// </summary>
        public GetAppsSortOn sortOn;
        public GetAppsSortOrder sortOrder;
        public string Username;
        public string Password;
        /// <summary>
        /// If left unset, both exclusion flags are false.
        /// </summary>
        public bool excludePrivate;
        public bool excludePublic;
        public int major;
        public int minor;
        public int patch;
    }

    public partial class GetAppsPageCount
    {
        /// <summary>
        /// Has the same filter fields as GetApps, minus pageNumber, sortOn and sortOrder.
        /// </summary>
        public GetAppsPageCountGetAppsType getAppsType;
        public int number;
        public string searchString;
        public int pageSize;
        public string Username;
        public string Password;
        public bool excludePrivate;
        public bool excludePublic;
        public int major;
        public int minor;
        public int patch;
    }

    public partial class GetAppsPageCountResponse
    {
        /// <summary>
        /// The count arrives as a long, so callers working with int must narrow it.
        /// </summary>
        public long Result;
    }

    public partial class GetAppsResponseAppVersionView
    {
        public string UUID;
        public string LogoUrl;
        public string DisplayName;
        public string Description;
        /// <summary>
        /// Pricing and AppTypeView are declared nullable here, and so are the counts and the
        /// rating, so a list entry may lack them. The single-app view declares the matching members
        /// non-nullable.
        /// </summary>
        public GetAppsResponseAppVersionViewPricing? Pricing;
        public GetAppsResponseAppVersionViewAppTypeView? AppTypeView;
        /// <summary>
        /// Read these with a fallback, for example NrOfDownloads ?? 0, because the field may be
        /// null.
        /// </summary>
        public long? NrOfDownloads;
        public long? NrOfReviews;
        public decimal? AvgRating;
        public bool PrivateApp;
        /// <summary>
        /// Nested members follow one naming rule: each class name is the parent's name plus the
        /// field's path. For example, AppView_Publisher.Publisher.PublicName reads the publisher's
        /// name in two steps.
        /// </summary>
        public GetAppsResponseAppVersionViewAppView_Version AppView_Version;
        public GetAppsResponseAppVersionViewAppView_Publisher AppView_Publisher;
        public GetAppsResponseAppVersionViewAppView_Subcategory[] AppView_Subcategory;
        public GetAppsResponseAppVersionViewAppView_Tag[] AppView_Tag;
    }

    public partial class GetCategories
    {
    }

    public partial class GetCategoriesResponseCategory
    {
        /// <summary>
        /// Number is a long here, while the subcategory numbers under it are long?.
        /// </summary>
        public long Number;
        public string Name;
        public GetCategoriesResponseCategoryCategory Category;
        public GetCategoriesResponseCategorySubcategories[] Subcategories;
    }

    public partial class GetDownloadUrl
    {
        /// <summary>
        /// The version is named as a string here, not as the major, minor and patch ints used
        /// elsewhere.
        /// </summary>
        public string versionNumber;
        public string EmployeeName;
    }

    public partial class GetDownloadUrlResponse
    {
        /// <summary>
        /// The reply is a single string held in Result.
        /// </summary>
        public string Result;
    }

    public partial class GetEmployee
    {
        /// <summary>
        /// The employee is requested by an int Number, but GetEmployeeResponseEmployee returns its
        /// Number as a long. A returned number must fit in an int before it can be sent back.
        /// </summary>
        public int Number;
    }

    public partial class GetEmployeeResponse
    {
        public GetEmployeeResponseEmployee Employee;
    }

    public partial class GetExampleProjectDownloadUrl
    {
    }

    public partial class GetExampleProjectDownloadUrlResponse
    {
    }

    public partial class GetExamplesCategory
    {
    }

    public partial class GetExamplesCategoryResponse
    {
    }

    public partial class GetLayoutsCategory
    {
    }

    public partial class GetLayoutsCategoryResponse
    {
    }

    public partial class GetOlderVersions
    {
        /// <summary>
        /// Older versions are looked up by app UUID, with credentials in the body.
        /// </summary>
        public string Username;
        public string Password;
        public string UUID;
    }

    public partial class GetOlderVersionsResponseAppVersionViews
    {
        public string UUID;
        public string DisplayName;
        public string VersionNr;
        public string ReleaseNotes;
        /// <summary>
        /// A non-nullable DateTime; if left unset, it is DateTime.MinValue.
        /// </summary>
        public System.DateTime PublishDate;
        public string FrameworkVersion;
        public string _imgUrl;
        public GetOlderVersionsResponseAppVersionViewsAppTypeView AppTypeView;
        public GetOlderVersionsResponseAppVersionViewsAppView_Version AppView_Version;
    }

    public partial class GetOrganisation
    {
        /// <summary>
        /// Like GetEmployee, this asks by an int Number and gets a long Number back in
        /// GetOrganisationResponseOrganisation.
        /// </summary>
        public int Number;
    }

    public partial class GetOrganisationResponse
    {
        public GetOrganisationResponseOrganisation Organisation;
    }

    public partial class GetUserComment
    {
        public string AppId;
        /// <summary>
        /// Reads one user's comment for an app, addressed by AppId and Username. The reply holds a
        /// single Comment, not a list.
        /// </summary>
        public string Username;
    }

    public partial class GetUserCommentResponse
    {
        public GetUserCommentResponseComment Comment;
    }

    public partial class GetZenranixSSOModuleUUID
    {
    }

    public partial class GetZenranixSSOModuleUUIDResponse
    {
    }

    public partial class NewComment
    {
        public string AppNr;
        /// <summary>
        /// The rating is sent as an int, while the comments read back carry Rating as a decimal.
        /// </summary>
        public int Rating;
        public string Text;
        public string Title;
        public string UserName;
        public string Password;
    }

    public partial class NewCommentResponse
    {
    }

    public partial class RequestInformation
    {
        /// <summary>
        /// Sends a subject and text about the app with this UUID, with credentials in the body.
        /// </summary>
        public string UUID;
        public string Subject;
        public string Text;
        public string Username;
        public string Password;
    }

    public partial class RequestInformationResponse
    {
    }

    public partial class GetAppsResponseAppVersionViewAppView_Version
    {
        /// <summary>
        /// One level of the path chain: AppView_Version wraps Version, which holds the website,
        /// support contract, publisher type and file name.
        /// </summary>
        public GetAppsResponseAppVersionViewAppView_VersionVersion Version;
    }

    public partial class GetAppsResponseAppVersionViewAppView_VersionVersion
    {
        public string WebsiteUrl;
        public string SupportContract;
        public GetAppsResponseAppVersionViewAppView_VersionVersionPublishedByType PublishedByType;
        public string FileName;
    }

    public partial class GetAppsResponseAppVersionViewAppView_Publisher
    {
        public GetAppsResponseAppVersionViewAppView_PublisherPublisher Publisher;
    }

    public partial class GetAppsResponseAppVersionViewAppView_PublisherPublisher
    {
        public long Number;
        public string PublicName;
    }

    public partial class GetAppsResponseAppVersionViewAppView_Subcategory
    {
        public long Number;
        public string FullName;
    }

    public partial class GetAppsResponseAppVersionViewAppView_Tag
    {
        /// <summary>
        /// In the list view a tag's Number is long?, while GetAppResponseAppVersionViewAppView_Tag
        /// in the single-app view uses long.
        /// </summary>
        public long? Number;
        public string Caption;
    }

    public partial class GetCategoriesResponseCategorySubcategories
    {
        /// <summary>
        /// Number may be null for a subcategory, unlike the category's own long Number.
        /// </summary>
        public long? Number;
        public string Name;
    }

    public partial class GetOlderVersionsResponseAppVersionViewsAppView_Version
    {
        public GetOlderVersionsResponseAppVersionViewsAppView_VersionVersion Version;
    }

    public partial class GetOlderVersionsResponseAppVersionViewsAppView_VersionVersion
    {
        /// <summary>
        /// Older versions expose only the file name at the end of this chain.
        /// </summary>
        public string FileName;
    }

    public partial class GetEmployeeResponseEmployee
    {
        public long Number;
        public string Name;
        public string Profile;
        public string AvatarUrl;
        /// <summary>
        /// The employee's organisation name is two levels down, at Organisation.Organisation.Name.
        /// </summary>
        public GetEmployeeResponseEmployeeOrganisation Organisation;
    }

    public partial class GetEmployeeResponseEmployeeOrganisation
    {
        public GetEmployeeResponseEmployeeOrganisationOrganisation Organisation;
    }

    public partial class GetEmployeeResponseEmployeeOrganisationOrganisation
    {
        public long Number;
        public string Name;
    }

    public partial class GetOrganisationResponseOrganisation
    {
        public long Number;
        public string Name;
        public string Profile;
        public string LogoUrl;
    }

    public partial class GetUserCommentResponseComment
    {
        public string Text;
        public decimal Rating;
        public System.DateTime DateCreated;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersionVersion_FrameworkFramework
    {
        /// <summary>
        /// The framework version at the end of Version_Framework.Framework, kept as a string.
        /// </summary>
        public string Version;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersionVersion_Framework
    {
        public GetAppResponseAppVersionViewAppView_VersionVersionVersion_FrameworkFramework Framework;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppAppComment_AppComment_PartnerEmployeeOrganisationEmployee
    {
        public string PublicName;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppAppComment_AppComment_PartnerEmployee
    {
        public GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppAppComment_AppComment_PartnerEmployeeOrganisationEmployee OrganisationEmployee;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppAppComment_App
    {
        /// <summary>
        /// Each app comment leads to its author's public name through
        /// Comment_PartnerEmployee.OrganisationEmployee.PublicName.
        /// </summary>
        public GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppAppComment_AppComment_PartnerEmployee Comment_PartnerEmployee;
        public string Text;
        public decimal Rating;
        public System.DateTime DateCreated;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppApp
    {
        /// <summary>
        /// Reached from the version as Version_App.App.Comment_App; the array holds the app's
        /// comments.
        /// </summary>
        public GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppAppComment_App[] Comment_App;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersionVersion_App
    {
        public GetAppResponseAppVersionViewAppView_VersionVersionVersion_AppApp App;
    }

    public partial class GetAppResponseAppVersionViewAppView_VersionVersion
    {
        public GetAppResponseAppVersionViewAppView_VersionVersionVersion_Framework Version_Framework;
        public string SupportContract;
        public GetAppResponseAppVersionViewAppView_VersionVersionPublishedByType PublishedByType;
        public string FileName;
        /// <summary>
        /// A single string field, unlike the array fields around it.
        /// </summary>
        public string screenshotUrls;
        /// <summary>
        /// This is the start of the comment chain.
        /// Version_App.App.Comment_App[i].Comment_PartnerEmployee.OrganisationEmployee.PublicName
        /// gives the author of comment i.
        /// </summary>
        public GetAppResponseAppVersionViewAppView_VersionVersionVersion_App Version_App;
    }

    public partial class GetAppResponseAppVersionViewAppView_Version
    {
        public GetAppResponseAppVersionViewAppView_VersionVersion Version;
    }

    public partial class GetAppResponseAppVersionViewAppView_PublisherPublisher
    {
        public long Number;
        public string PublicName;
    }

    public partial class GetAppResponseAppVersionViewAppView_Publisher
    {
        public GetAppResponseAppVersionViewAppView_PublisherPublisher Publisher;
    }

    public partial class GetAppResponseAppVersionViewAppView_Tag
    {
        public long Number;
        public string Caption;
    }

    public partial class GetAppResponseAppVersionViewAppView_Subcategory
    {
        public long Number;
        public string FullName;
    }

    public partial class GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppServiceComment_AppServiceComment_PartnerEmployeeOrganisationEmployee
    {
        public string PublicName;
    }

    public partial class GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppServiceComment_AppServiceComment_PartnerEmployee
    {
        public GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppServiceComment_AppServiceComment_PartnerEmployeeOrganisationEmployee OrganisationEmployee;
    }

    public partial class GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppServiceComment_AppService
    {
        public GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppServiceComment_AppServiceComment_PartnerEmployee Comment_PartnerEmployee;
        public string Text;
        public decimal Rating;
        public System.DateTime DateCreated;
    }

    public partial class GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppService
    {
        /// <summary>
        /// The service comments mirror the app comments, one level deeper:
        /// AppView_ServiceVersion.ServiceVersion.ServiceVersion_AppService.AppService.Comment_AppService.
        /// </summary>
        public GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppServiceComment_AppService[] Comment_AppService;
    }

    public partial class GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppService
    {
        public GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppServiceAppService AppService;
    }

    public partial class GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersion
    {
        public GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersionServiceVersion_AppService ServiceVersion_AppService;
    }

    public partial class GetAppResponseAppVersionViewAppView_ServiceVersion
    {
        public GetAppResponseAppVersionViewAppView_ServiceVersionServiceVersion ServiceVersion;
    }

    public partial class GetAppResponseAppVersionViewAppVersionView_GitHubViewGitHubView
    {
        public string RepositoryFullName;
        public string RepositoryURL;
        /// <summary>
        /// The flag is kept alongside ReleaseTagName and ReleaseURL; read it before relying on
        /// those two.
        /// </summary>
        public bool hasReleaseURL;
        public string ReleaseTagName;
        public string ReleaseURL;
    }

    public partial class GetAppResponseAppVersionViewAppVersionView_GitHubView
    {
        public GetAppResponseAppVersionViewAppVersionView_GitHubViewGitHubView GitHubView;
    }

    public partial class GetAppResponseAppVersionViewAppVersionView_ContentSupportTypeContentSupportType
    {
        public string Name;
        public string Color;
        public string Link;
    }

    public partial class GetAppResponseAppVersionViewAppVersionView_ContentSupportType
    {
        public GetAppResponseAppVersionViewAppVersionView_ContentSupportTypeContentSupportType ContentSupportType;
    }

    public partial class GetAppResponseAppVersionViewAppVersionView_RelevantAppVersionView
    {
        /// <summary>
        /// Each related version is known only by its UUID and its framework version string.
        /// </summary>
        public string UUID;
        public string FrameworkVersion;
    }

    public partial class GetAppResponseAppVersionView
    {
        /// <summary>
        /// The full view of one app returned by GetApp, with the nested chains above attached to
        /// its AppView_ and AppVersionView_ fields.
        /// </summary>
        public string UUID;
        public string VersionNr;
        public string LogoUrl;
        public string DisplayName;
        public string Description;
        public GetAppResponseAppVersionViewPricing Pricing;
        public GetAppResponseAppVersionViewAppTypeView AppTypeView;
        /// <summary>
        /// Non-nullable here, unlike in the list view, so a count left unset reads as 0.
        /// </summary>
        public long NrOfDownloads;
        public long NrOfReviews;
        public decimal AvgRating;
        public System.DateTime PublishDate;
        public string DocumentationURL;
        public string ReleaseNotes;
        public bool PrivateApp;
        /// <summary>
        /// Paired with AppVersionView_GitHubView, which holds the repository details.
        /// </summary>
        public bool hasGitHubRepo;
        public GetAppResponseAppVersionViewAppView_Version AppView_Version;
        public GetAppResponseAppVersionViewAppView_Publisher AppView_Publisher;
        public GetAppResponseAppVersionViewAppView_Tag[] AppView_Tag;
        public GetAppResponseAppVersionViewAppView_Subcategory[] AppView_Subcategory;
        public GetAppResponseAppVersionViewAppView_ServiceVersion AppView_ServiceVersion;
        public GetAppResponseAppVersionViewAppVersionView_GitHubView AppVersionView_GitHubView;
        public GetAppResponseAppVersionViewAppVersionView_ContentSupportType AppVersionView_ContentSupportType;
        /// <summary>
        /// An array of related versions, each a UUID with a framework version.
        /// </summary>
        public GetAppResponseAppVersionViewAppVersionView_RelevantAppVersionView[] AppVersionView_RelevantAppVersionView;
    }
}
