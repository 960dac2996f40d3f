/*
 * Shows pages of items from an app store data source, either as a separated vertical list or as a
 * wrap of fixed-width tiles, with first, previous, next and last page buttons. Init stores the
 * source, an item-to-control factory and the style, then starts the first load. Each load reads
 * the page count and the current page through BackgroundUtil. Refresh then rebuilds the panel and
 * the buttons, or ShowError shows a message. The page handlers only change currentPageNumber and
 * reload.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStoreConnector.DataSources;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for MxAppStoreGroupBox.xaml
    /// </summary>
    public partial class MxAppStoreGroupBox
    {
        private IAppStoreDataSource dataSource;
        private Func<object, UserControl> createControl;
        private MxAppStoreGroupBoxStyle style;
        private int tileWidth;

        /// <summary>
        /// The page count comes from the latest load; currentPageNumber is zero-based and is
        /// clamped against that count.
        /// </summary>
        private int pageCount;
        private int currentPageNumber;

        public event Action DataLoaded;

        public MxAppStoreGroupBox()
        {
            InitializeComponent();
        }

        public void Init<T>(AppStoreDataSource<T> dataSource, Func<T, UserControl> createControl, MxAppStoreGroupBoxStyle style, int tileWidth = 0)
        {
            this.dataSource = dataSource;
            // The typed factory is wrapped so Refresh can pass the untyped items from IEnumerable;
            // each item is cast back to T.
            this.createControl = item => createControl((T) item);
            this.style = style;
            this.tileWidth = tileWidth;
            currentPageNumber = 0;
            // A page size of zero hides the paging bar.
            if (dataSource.PageSize == 0)
                DisablePaging();
            // Only the panel for the chosen style stays visible: List uses pnlContentStack and
            // Tile uses pnlContentWrap.
            if (style == MxAppStoreGroupBoxStyle.List)
                pnlContentWrap.Visibility = Visibility.Collapsed;
            else
                pnlContentStack.Visibility = Visibility.Collapsed;
            BeginLoadData();
        }

        public void DisablePaging()
        {
            grdPaging.Visibility = Visibility.Collapsed;
        }

        public bool IsEmpty
        {
            get { return pnlContentStack.Children.Count == 0 && pnlContentWrap.Children.Count == 0; }
        }

        public string Caption
        {
            get { return txtCaption.Text; }
            set { txtCaption.Text = value; }
        }

        private void BeginLoadData()
        {
            // All four page buttons show their disabled images and the arrow cursor until Refresh
            // decides which ones apply.
            txtLoading.Visibility = Visibility.Visible;
            SetVisibility(imgFirst, imgFirstDisabled, false);
            SetVisibility(imgPrevious, imgPreviousDisabled, false);
            SetVisibility(imgNext, imgNextDisabled, false);
            SetVisibility(imgLast, imgLastDisabled, false);

            // LoadData does the work, Refresh receives its result and ShowError receives any
            // exception.
            BackgroundUtil.Do(LoadData, Refresh, ShowError);
        }

        private IEnumerable LoadData()
        {
            pageCount = dataSource.GetNumberOfPages();
            // This keeps the page in range if the source shrank: at page 4 with 3 pages now
            // reported, page 2 is loaded.
            currentPageNumber = Math.Min(currentPageNumber, pageCount - 1);
            return dataSource.GetObjects(currentPageNumber);
        }

        private void Refresh(IEnumerable objects)
        {
            txtLoading.Visibility = Visibility.Collapsed;
            txtErrorMessage.Visibility = Visibility.Collapsed;

            // The backward buttons need a page before the current one and the forward buttons need
            // one after it; with 3 pages and page 0 showing, only next and last are enabled.
            SetVisibility(imgFirst, imgFirstDisabled, currentPageNumber > 0);
            SetVisibility(imgPrevious, imgPreviousDisabled, currentPageNumber > 0);
            SetVisibility(imgNext, imgNextDisabled, currentPageNumber < pageCount - 1);
            SetVisibility(imgLast, imgLastDisabled, currentPageNumber < pageCount - 1);

            pnlContentStack.Children.Clear();
            pnlContentWrap.Children.Clear();

            bool first = true;
            foreach (var o in objects)
            {
                var control = createControl(o);

                switch (style)
                {
                    case MxAppStoreGroupBoxStyle.List:
                        // In List style a light grey one-pixel top border goes before every item
                        // except the first, so 3 items give 5 children: item, border, item,
                        // border, item.
                        if (!first)
                            pnlContentStack.Children.Add(new Border()
                                                             {
                                                                 BorderBrush = new SolidColorBrush(Color.FromRgb(
                                                                     233, 233, 233)),
                                                                 BorderThickness = new Thickness(0, 1, 0, 0)
                                                             });
                        first = false;
                        pnlContentStack.Children.Add(control);
                        break;
                    case MxAppStoreGroupBoxStyle.Tile:
                        // Tiles take the width given to Init; List style ignores that width.
                        control.Width = tileWidth;
                        pnlContentWrap.Children.Add(control);
                        break;
                }
            }
            // This is raised only after a successful rebuild and never from ShowError.
            if (DataLoaded != null)
                DataLoaded();
        }

        private void ShowError(Exception ex)
        {
            txtLoading.Visibility = Visibility.Collapsed;
            // Both panels are emptied, so IsEmpty reports true after a failed load.
            pnlContentStack.Children.Clear();
            pnlContentWrap.Children.Clear();
            txtErrorMessage.Visibility = Visibility.Visible;
            txtErrorMessage.Text = "Unable to connect to the Zenranix AppStore.";
        }

        private void SetVisibility(Image normalImage, Image disabledImage, bool conditionForEnabled)
        {
            // The normal image must sit in a StackPanel inside a Border, or the casts throw; the
            // Border gets the hand cursor when the button is enabled.
            var stackPanel = (StackPanel) normalImage.Parent;
            var border = (Border) stackPanel.Parent;
            border.Cursor = conditionForEnabled ? Cursors.Hand : Cursors.Arrow;
            normalImage.Visibility = conditionForEnabled ? Visibility.Visible : Visibility.Collapsed;
            disabledImage.Visibility = conditionForEnabled ? Visibility.Collapsed : Visibility.Visible;
        }

        private void imgFirst_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            currentPageNumber = 0;
            BeginLoadData();
        }

        private void imgPrevious_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            currentPageNumber = Math.Max(0, currentPageNumber - 1);
            BeginLoadData();
        }

        private void imgNext_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The page is clamped to the last one, so next on the final page reloads that same
            // page.
            currentPageNumber = Math.Min(pageCount - 1, currentPageNumber + 1);
            BeginLoadData();
        }

        private void imgLast_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            currentPageNumber = pageCount - 1;
            BeginLoadData();
        }
    }
}
