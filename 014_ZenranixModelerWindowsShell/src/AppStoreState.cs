/*
 * Models the pages of an app-store browser as state objects, one per page kind, each holding the
 * GUI manager and the arguments needed to build its page. The base class creates the page control
 * lazily: on the first read of ContentControl it calls the subclass's CreateContentControl and
 * then keeps the result. Privacy type is kept per state. Home and search states receive it in
 * their constructors, while HomeState also pushes later changes into its live Home control. A
 * subcategory page reads the privacy type only once, when its control is first built.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zenranix.Modeler.WindowsShell
{
    public abstract class AppStoreState
    {
        private AppStoreGuiManager guiManager;
        /// <summary>
        /// Stays null until ContentControl is first read, then holds the page built by
        /// CreateContentControl.
        /// </summary>
        private UserControl contentControl;

        /// <summary>
        /// Protected so subclass constructors can seed it before any page control exists.
        /// </summary>
        protected PrivacyType privacyType;

        /// <summary>
        /// Invoked by the ContentControl getter whenever no control is cached yet, so it normally
        /// runs once per state.
        /// </summary>
        protected abstract UserControl CreateContentControl();

        public AppStoreState(AppStoreGuiManager guiManager)
        {
            this.guiManager = guiManager;
            this.contentControl = null;
        }

        public AppStoreGuiManager GuiManager
        {
            get { return guiManager; }
        }

        public UserControl ContentControl
        {
            get
            {
                // Lazy creation lets states sit in history without building their pages until they
                // are shown.
                if (contentControl == null)
                    contentControl = CreateContentControl();
                return contentControl;
            }
        }

        public PrivacyType PrivacyType
        {
            get { return privacyType; }
        }

        /// <summary>
        /// Virtual so a state whose page shows the privacy filter can forward the change to that
        /// page.
        /// </summary>
        public virtual void SetPrivacyType(PrivacyType privacyType)
        {
            this.privacyType = privacyType;
        }

        /// <summary>
        /// The base returns true, and none of the states shown here override it.
        /// </summary>
        public virtual bool EnablePrivacyType
        {
            get { return true; }
        }
    }

    public class AppDetailsState : AppStoreState
    {
        private readonly string appId;

        public AppDetailsState(AppStoreGuiManager guiManager, string appId)
            : base(guiManager)
        {
            this.appId = appId;
        }

        protected override UserControl CreateContentControl()
        {
            return new AppDetails(GuiManager, appId);
        }
    }

    public class HomeState : AppStoreState
    {
        public HomeState(AppStoreGuiManager guiManager, PrivacyType privacyType)
            : base(guiManager)
        {
            // Assigned before any page exists, so the Home built later by CreateContentControl
            // starts with this value.
            this.privacyType = privacyType;
        }

        protected override UserControl CreateContentControl()
        {
            return new Home(GuiManager, privacyType);
        }

        public override void SetPrivacyType(PrivacyType privacyType)
        {
            // If no Home exists yet, reading ContentControl builds one from the privacy type
            // stored on the line above, and the refresh then applies that same value again.
            base.SetPrivacyType(privacyType);
            ((Home)ContentControl).RefreshPrivacyType(privacyType);
        }
    }

    public class PublisherDetailsState : AppStoreState
    {
        private readonly PublisherType publisherType;
        private readonly long publisherNumber;

        public PublisherDetailsState(AppStoreGuiManager guiManager, PublisherType publisherType, long publisherNumber)
            : base(guiManager)
        {
            this.publisherType = publisherType;
            this.publisherNumber = publisherNumber;
        }

        protected override UserControl CreateContentControl()
        {
            return new PublisherDetails(GuiManager, publisherType, publisherNumber);
        }
    }

    public class SearchResultsState : AppStoreState
    {
        private readonly string searchString;

        public SearchResultsState(AppStoreGuiManager guiManager, string searchString, PrivacyType privacyType)
            : base(guiManager)
        {
            this.searchString = searchString;
            // Kept only for the PrivacyType getter, because SearchResults is built from the search
            // string alone.
            this.privacyType = privacyType;
        }

        protected override UserControl CreateContentControl()
        {
            return new SearchResults(GuiManager, searchString);
        }
    }

    public class SubcategoryDetailsState : AppStoreState
    {
        private readonly MxSubcategory subCategory;

        public SubcategoryDetailsState(AppStoreGuiManager guiManager, MxSubcategory subCategory)
            : base(guiManager)
        {
            this.subCategory = subCategory;
        }

        protected override UserControl CreateContentControl()
        {
            // The privacy type is read once, when the page is created. A later SetPrivacyType goes
            // through the base method and does not reach an existing page.
            return new SubCategoryDetails(GuiManager, subCategory, PrivacyType);
        }
    }

    public class TagDetailsState : AppStoreState
    {
        private readonly MxTag tag;

        public TagDetailsState(AppStoreGuiManager guiManager, MxTag tag)
            : base(guiManager)
        {
            this.tag = tag;
        }

        protected override UserControl CreateContentControl()
        {
            return new TagDetails(GuiManager, tag);
        }
    }
}
