namespace Zenranix.Modeler.WindowsShell
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;

    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Control that shows a horizontal list of layouts, with scrollbars on either side.
    /// </summary>
    public class AppLayoutContainer : ScrollContainer<AppLayout, MxAppOverview>
    {
        /// <summary>
        /// The blank entry's id and name are the same literal; only the id is public, because tile
        /// creation compares it.
        /// </summary>
        private const string BlankAppName = "(Blank)";
        public const string BlankAppId = "(Blank)";

        /// <summary>
        /// Gets or sets the details blank layout.
        /// </summary>
        /// <value>
        /// The details blank layout.
        /// </value>
        private MxAppOverview BlankLayout { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppLayoutContainer"/> class.
        /// </summary>
        public AppLayoutContainer()
        {
            ShowGotoAppStore = true;
            // The blank layout is a local placeholder with no store page, so its tile has no
            // Preview or Details link.
            createControl = (scrollContainer, mxAppOverview) =>
                {
                    //do not load preview and cart for blank layout
                    bool loadPreview = mxAppOverview.AppId != BlankAppId;
                    return new AppLayout(scrollContainer, mxAppOverview, loadPreview, loadPreview) { Width = 200, Height = 240 };
                };

            // create blank app
            var imageSource = Imaging.CreateBitmapSourceFromHBitmap(
                Properties.Resources.blank.GetHbitmap(),
                System.IntPtr.Zero,
                System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            BlankLayout = new MxAppOverview(BlankAppId, string.Empty, BlankAppName, string.Empty, imageSource, AppType.Project);
        }

        public void Init()
        {
            // Unlike AppServiceContainer, this container loads only when Init is called, not from
            // its constructor.
            LoadData();
        }

        /// <summary>
        /// Gets the objects used for initializing the children
        /// </summary>
        /// <returns></returns>
        protected override IEnumerable<MxAppOverview> DoLoadData()
        {
            // The blank layout is always in the list, so the strip is never empty, even when
            // signed out or when the category is missing.
            var result = new List<MxAppOverview> { BlankLayout };

            if (!WindowsModeler.Container.MxID.IsUserSignedIn)
            {
                return result;
            }

            // The category is found by its exact name "Layouts"; if it is renamed, only the blank
            // entry is shown.
            var mxCategory = DataManager.GetCategoryDataSource().GetObjects(0).FirstOrDefault(c => c.Category == "Layouts");
            if (mxCategory == null)
            {
                return result;
            }

            var appOverviewDataSource = DataManager.GetNewAppsDataSource(mxCategory, PrivacyType.All);

            var appOverviews = appOverviewDataSource.GetObjects(0).ToList();
            // Store layouts are put first and the blank layout ends up last.
            result.InsertRange(0, appOverviews);
            return result;
        }

        protected override Border GetBorder(AppLayout control)
        {
            return control.appBorder;
        }
    }
}
