/*
 * Models the home page of a web navigation profile as a reference to either a page or a microflow,
 * with a default variant and a per-role variant. DocumentId and Document read and write the pair
 * as one value. Check reports a reference that no longer resolves and passes resolved ones on to
 * CheckDocument. CollectUsages registers the reference under the label from LocationDetails, which
 * RoleBasedHomePage extends with its role's name.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// What a profile opens first: a page, or a microflow that opens one.
    /// </summary>
    [ModelClass("Navigation", "HomePageBase", SdkName = "Navigation$HomePageBase")]
    public abstract class HomePageBase : DocumentObject<NavigationProfileBase>, IHasUsages, ICheckable
    {
        private readonly UndoAware<PageIdentifier> _pageId;
        private readonly UndoAware<MicroflowIdentifier> _microflowId;

        protected HomePageBase(NavigationProfileBase container) : base(container)
        {
            _pageId = new UndoAware<PageIdentifier>(this, null);
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null);
        }

        [ModelProperty("Page", RetentionType.Model, SdkName = "page", Optional = true)]
        public PageIdentifier PageId
        {
            get { return _pageId.Value; }
            set { _pageId.Value = value; }
        }

        [ModelProperty("Microflow", RetentionType.Model, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        /// <summary>
        /// The page or the microflow (the page when both would be set); setting one clears the other.
        /// </summary>
        public Identifier DocumentId
        {
            get { return (Identifier)PageId ?? MicroflowId; }
            set
            {
                // Both lines always run, and an as cast to the other type yields null. A
                // MicroflowIdentifier therefore sets PageId to null, and null, or an identifier of
                // any other type, clears both.
                PageId = value as PageIdentifier;
                MicroflowId = value as MicroflowIdentifier;
            }
        }

        [CanBeNull]
        public Page Page => PageId.ApplyResolve(this);

        [CanBeNull]
        public Microflow Microflow => MicroflowId.ApplyResolve(this) as Microflow;

        [CanBeNull]
        public ISecuredDocument Document
        {
            // Prefers the resolved page and falls back to the resolved microflow.
            get { return (ISecuredDocument)Page ?? Microflow; }
            // Stores the document's Identifier through DocumentId, so assigning null, or a
            // document that is not IIdentifiable, clears both references.
            set { DocumentId = (value as IIdentifiable)?.Identifier; }
        }

        /// <summary>
        /// The property the home page is shown under in errors.
        /// </summary>
        protected virtual string LocationDetails => "Default home page";

        public void Check(IProblems problems)
        {
            // A set reference that resolves to nothing is reported on the property named by
            // LocationDetails. CheckDocument runs only when the document resolved, so overrides
            // can rely on Document not being null.
            if (DocumentId != null && Document == null)
                problems.LegacyAddError("The home page '{0}' does not exist.", DocumentId.ToString()).AtProperty(this, LocationDetails);
            else if (Document != null)
                CheckDocument(problems);
        }

        /// <summary>
        /// Hook for checks on a resolved document; the base adds none.
        /// </summary>
        protected virtual void CheckDocument(IProblems problems)
        {
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, DocumentId, LocationDetails);
        }
    }

    /// <summary>
    /// The default home page of a profile.
    /// </summary>
    [ModelClass("Navigation", "HomePage", SdkName = "Navigation$HomePage")]
    public sealed class HomePage : HomePageBase
    {
        public HomePage(NavigationProfileBase container) : base(container)
        {
        }
    }

    /// <summary>
    /// The home page of a profile for the users of one user role.
    /// </summary>
    [ModelClass("Navigation", "RoleBasedHomePage", SdkName = "Navigation$RoleBasedHomePage")]
    public sealed class RoleBasedHomePage : HomePageBase, IRoleBasedHomePage<ISecuredDocument>
    {
        private readonly UndoAware<UserRoleIdentifier> _userRoleId;

        public RoleBasedHomePage(NavigationProfileBase container, UserRoleIdentifier userRoleId) : base(container)
        {
            // The role comes from the caller; CreateNewRoleBasedHomePage in NavigationProfile
            // supplies it.
            _userRoleId = new UndoAware<UserRoleIdentifier>(this, userRoleId);
        }

        /// <summary>
        /// Constructor reached without a direct call in code; it passes a null role, which can be
        /// set afterwards through UserRoleId.
        /// </summary>
        [UsedImplicitly]
        private RoleBasedHomePage(NavigationProfileBase container) : this(container, null)
        {
        }

        [ModelProperty("UserRole", RetentionType.Model, SdkName = "userRole", Optional = true)]
        public UserRoleIdentifier UserRoleId
        {
            get { return _userRoleId.Value; }
            set { _userRoleId.Value = value; }
        }

        /// <summary>
        /// A role named Admin gives "Role based home page for Admin". With no role, ?. yields null
        /// and the text ends after "for ".
        /// </summary>
        protected override string LocationDetails => "Role based home page for " + UserRoleId?.Name;
    }
}
