/*
 * Shows an app's screenshots as square tiles. ScreenshotLayoutContainer loads the app's screenshot
 * URLs and builds one ScreenshotLayout per URL through its factory. Each tile loads its image from
 * the screenshot's URI and forwards click and hover to the owning container for selection and
 * highlighting. Two tiles are equal when their URIs match ordinally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// interaction logic for ScreenshotLayout
    /// </summary>
    public partial class ScreenshotLayout : IEquatable<ScreenshotLayout>
    {
        private readonly ScrollContainer<ScreenshotLayout, MxScreenshot> layoutContainer;
        private readonly MxScreenshot screenshot;

        public ScreenshotLayout(ScrollContainer<ScreenshotLayout, MxScreenshot> layoutContainer, MxScreenshot screenshot, int baseHeight)
        {
            this.layoutContainer = layoutContainer;
            this.screenshot = screenshot;
            InitializeComponent();
            // Height and width both use baseHeight, so each tile is square.
            appWrap.Height = baseHeight;
            appWrap.Width = baseHeight;

            Image image = new Image();

            BitmapImage bitmap = new BitmapImage();
            // UriSource has to be set between BeginInit and EndInit for the bitmap to load from
            // it. Constructing the Uri throws if the string is not a valid absolute URI.
            bitmap.BeginInit();
            var source = screenshot.Uri;
            bitmap.UriSource = new Uri(source);
            bitmap.EndInit();
            image.Source = bitmap;
            appWrap.Children.Add(image);
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            layoutContainer.SelectChild(this);
        }

        private void ScreenshotLayout_OnMouseEnter(object sender, MouseEventArgs e)
        {
            layoutContainer.Highlight(this);
        }

        private void ScreenshotLayout_OnMouseLeave(object sender, MouseEventArgs e)
        {
            layoutContainer.UnHighlight();
        }

        public bool Equals(ScreenshotLayout other)
        {
            return other != null && String.CompareOrdinal(screenshot.Uri, other.screenshot.Uri) == 0;
        }
    }

    /// <summary>
    /// interection logic for ScreenshotLayoutContainer
    /// </summary>
    public class ScreenshotLayoutContainer : ScrollContainer<ScreenshotLayout, MxScreenshot>
    {
        private readonly String appId;

        public ScreenshotLayoutContainer(String appId, int baseHeight)
        {
            this.appId = appId;
            Height = baseHeight;
            // The container is 30 units wider than it is tall, leaving room beside the square
            // tiles.
            Width = baseHeight + 30;
            ShowGotoAppStore = false;
            ShowScrolls = false;

            // Every tile gets the same baseHeight. The factory is assigned before LoadData is
            // called.
            createControl = (s, u) => new ScreenshotLayout(s, u, baseHeight);
            LoadData();
        }

        protected override IEnumerable<MxScreenshot> DoLoadData()
        {
            // An empty id or a signed-out user yields no screenshots, and DataManager is not
            // queried.
            if (appId == "" || !WindowsModeler.Container.MxID.IsUserSignedIn) return Enumerable.Empty<MxScreenshot>();
            var app = DataManager.GetApp(appId);
            // Appends "&thumb=false" to each URL as is, so a URL ending in "?id=5" becomes
            // "?id=5&thumb=false".
            if (app != null) return app.ScreenshotUrls.ConvertAll(url => new MxScreenshot(ImageUrlUtil.FromUrl(url + "&thumb=false")));
            return Enumerable.Empty<MxScreenshot>();
        }

        /// <summary>
        /// Borders are turned off for these tiles; GetBorder exposes each tile's appBorder to the
        /// base container.
        /// </summary>
        protected override bool ApplyBorders
        {
            get { return false; }
        }

        protected override Border GetBorder(ScreenshotLayout control)
        {
            return control.appBorder;
        }
    }
}
