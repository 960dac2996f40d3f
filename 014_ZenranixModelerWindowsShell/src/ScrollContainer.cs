namespace Zenranix.Modeler.WindowsShell
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Gui;
    using Zenranix.Modeler.WindowsShell.AppStoreService;
    using Zenranix.Modeler.WindowsShell.Properties;

    public abstract partial class ScrollContainer : UserControl
    {
        private const double GO_TO_APP_STORE_HEIGHT = 30;

        private const double SCROLL_WIDTH = 20;

        protected MxSubcategory appStoreCategory;

        protected string appStoreMessage = "Go to App Store";

        protected string signInMessage = "Sign in to the Zenranix AppStore to load more layouts.";

        private bool showGotoAppStore;

        private bool showScrolls;

        /// <summary>
        /// Gets or sets the selected child.
        /// </summary>
        /// <value>The selected child.</value>
        protected UserControl SelectedChild { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollContainer"/> class.
        /// </summary>
        protected ScrollContainer()
        {
            InitializeComponent();

            // These setters resize grid rows and columns, so they only work after
            // InitializeComponent has created those definitions.
            this.ShowGotoAppStore = false;
            this.ShowScrolls = true;
        }

        /// <summary>
        /// Loads the data and fills the container.
        /// </summary>
        protected abstract void LoadData();

        /// <summary>
        /// Gets or sets a value indicating whether the go to app store text is shown.
        /// </summary>
        protected bool ShowGotoAppStore
        {
            get { return this.showGotoAppStore; }
            set { this.SetShowGoToAppStore(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the scroll buttons are shown.
        /// </summary>
        protected bool ShowScrolls
        {
            get { return this.showScrolls; }
            set { this.SetShowScrolls(value); }
        }

        private void SetShowGoToAppStore(bool value)
        {
            this.showGotoAppStore = value;
            // A zero row height hides the "go to App Store" text without removing it from the
            // tree.
            this.goToAppStoreColumnDefinition.Height = new GridLength(value ? GO_TO_APP_STORE_HEIGHT : 0);
        }

        private void SetShowScrolls(bool value)
        {
            this.showScrolls = value;
            this.LeftScrollColumnDefinition.Width = new GridLength(value ? SCROLL_WIDTH : 0);
            this.RightScrollColumnDefinition.Width = new GridLength(value ? SCROLL_WIDTH : 0);
        }

        private void ScrollLeft_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Negative offset: subtracting the first visible index takes the start back to index
            // 0, so one click on the left button always jumps to the beginning.
            DoScrollLeft(-this.FirstVisibleChildIndex);
        }

        private void ScrollRight_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Moves the start right by one full page, but never by more than the number of
            // children beyond that page count; with 9 children and 3 fully visible the offset is
            // 3.
            var offset = Math.Min(this.FullyVisibleChildren.Count(), this.Children.Count() - this.FullyVisibleChildren.Count());
            DoScrollRight(offset);
        }

        private void DoScrollLeft(int offset)
        {
            SetChildrenVisibility(offset);
            SetScrollbarVisibility();
        }

        protected void DoScrollRight(int offset)
        {
            SetChildrenVisibility(offset);
            SetScrollbarVisibility();
        }

        private bool CanScrollLeft()
        {
            // FirstVisibleChildIndex is -1 when nothing is visible, so the left button also hides
            // for an empty strip.
            return this.FirstVisibleChildIndex > 0;
        }

        private bool CanScrollRight()
        {
            // Uses the Width set on each child, not its ActualWidth; children without an explicit
            // Width give NaN, and the right button then stays hidden.
            var visibleWidth = this.VisibleChildren.Sum(a => a.Width);
            return this.contentColumnDefinition.ActualWidth < visibleWidth;
        }

        private void ScrollLeft_OnMouseEnter(object sender, MouseEventArgs e)
        {
            ScrollLeft.Background = new SolidColorBrush(WpfColorUtil.DarkGray);
        }

        private void ScrollRight_OnMouseEnter(object sender, MouseEventArgs e)
        {
            ScrollRight.Background = new SolidColorBrush(WpfColorUtil.DarkGray);
        }

        private void ScrollLeft_OnMouseLeave(object sender, MouseEventArgs e)
        {
            ScrollLeft.Background = new SolidColorBrush(WpfColorUtil.LightGray);
        }

        private void ScrollRight_OnMouseLeave(object sender, MouseEventArgs e)
        {
            ScrollRight.Background = new SolidColorBrush(WpfColorUtil.LightGray);
        }

        private void ScrollContainer_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any resize resets the strip to the first child, losing the scroll position.
            SetVisibility();
        }

        /// <summary>
        /// Sets the visibility of the children and the scroll buttons.
        /// </summary>
        protected void SetVisibility()
        {
            // Scroll 0 keeps the current first visible child as the start.
            SetChildrenVisibility(0);
            SetScrollbarVisibility();
        }
        
        private void SetScrollbarVisibility()
        {
            ScrollLeft.Visibility = CanScrollLeft() ? Visibility.Visible : Visibility.Hidden;
            ScrollRight.Visibility = CanScrollRight() ? Visibility.Visible : Visibility.Hidden;
        }

        private void SetChildrenVisibility(int scroll)
        {
            // Read before the loop, because the loop changes the very visibilities this index
            // depends on. With no visible child it is -1, so the start becomes scroll-1.
            var firstVisibleChildIndex = this.FirstVisibleChildIndex;
            var contentWidth = this.contentColumnDefinition.ActualWidth;
            var visibleWidth = 0.0;

            foreach (var child in Children.ToList())
            {
                var index = this.Children.IndexOf(child); //index in all elements
                // Keeps adding children until the width is filled or passed, so the last visible
                // child may stick out past the edge and is clipped by pnlContent.
                if (index >= firstVisibleChildIndex + scroll && visibleWidth < contentWidth)
                {
                    child.Visibility = Visibility.Visible;
                    visibleWidth += child.Width;
                }
                else
                {
                    // Children before the start are collapsed so the horizontal StackPanel reserves
                    // no width for them and the visible run starts at the left edge; the rest are
                    // hidden.
                    child.Visibility = index < firstVisibleChildIndex + scroll ? Visibility.Collapsed : Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public IEnumerable<UserControl> Children
        {
            get { return this.pnlContent.Children.Cast<UserControl>(); }
        }

        /// <summary>
        /// Gets the visible children.
        /// </summary>
        /// <value>The visible children.</value>
        private IEnumerable<UserControl> VisibleChildren
        {
            get { return this.Children.Where(a => a.Visibility == Visibility.Visible); }
        }

        /// <summary>
        /// Gets the fully visible children.
        /// </summary>
        /// <value>The fully visible children.</value>
        protected IEnumerable<UserControl> FullyVisibleChildren
        {
            get
            {
                var result = new List<UserControl>();
                var totalChildWidth = 0.0;
                var contentWidth = this.contentColumnDefinition.ActualWidth;

                foreach (var child in this.VisibleChildren)
                {
                    totalChildWidth += child.Width;
                    // A child whose right edge reaches or passes the content width counts as
                    // partly visible; with width 500 and 200-wide tiles, two are full and the
                    // third is partial.
                    if (totalChildWidth >= contentWidth)
                    {
                        break;
                    }

                    result.Add(child);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the partly visible children.
        /// </summary>
        /// <value>The partly visible children.</value>
        protected IEnumerable<UserControl> PartlyVisibleChildren
        {
            get { return this.VisibleChildren.Except(this.FullyVisibleChildren); }
        }

        /// <summary>
        /// Gets the index of the first visible child.
        /// </summary>
        /// <value>The index of the first visible child.</value>
        protected int FirstVisibleChildIndex
        {
            get { return this.Children.IndexOf(a => a.Visibility == Visibility.Visible); }
        }

        private void TxtGotoAppStore_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            DoGotoAppStore();
        }

        private void DoGotoAppStore()
        {
            // When signed in, the link opens the store; otherwise it is a sign-in prompt, and a
            // successful sign-in reloads the strip so store items appear.
            if (WindowsModeler.Container.MxID.IsUserSignedIn)
            {
                // appStoreCategory stays null unless a subclass sets it.
                WindowsModeler.Container.ShowAppStore(this.appStoreCategory, PrivacyType.All);
                return;
            }

            if (WindowsModeler.Container.MxID.EnsureSignedIn(false))
            {
                LoadData();
            }
        }

        /// <summary>
        /// Sets the go to app store text depending on whether the user is signed in.
        /// </summary>
        protected void SetGotoAppStoreText()
        {
            if (WindowsModeler.Container.MxID.IsUserSignedIn)
            {
                this.txtGotoAppStore.Text = this.appStoreMessage;
                return;
            }

            this.txtGotoAppStore.Text = this.signInMessage;
        }

        /// <summary>
        /// Removes all children.
        /// </summary>
        protected void ClearContent()
        {
            this.pnlContent.Children.Clear();
        }

        /// <summary>
        /// Adds the given elements as children.
        /// </summary>
        /// <param name="uiElements">The elements.</param>
        protected void AddRangeContent<T>(IEnumerable<T> uiElements) where T : UIElement
        {
            foreach (var element in uiElements)
            {
                this.pnlContent.Children.Add(element);
            }
        }
    }

    public abstract class ScrollContainer<T, U> : ScrollContainer where T : UserControl, IEquatable<T>
    {
        private const string loadingMessage = "Loading...";

        public event Action<T> OnControlSelected;

        public event Func<ScrollContainer<T,U>, T> OnRefreshed;

        protected Func<ScrollContainer<T,U>, U, T> createControl;

        private const int MAX_NUMBER_OF_APPS = 9;

        /// <summary>
        /// Gets the data manager.
        /// </summary>
        /// <value>
        /// The data manager.
        /// </value>
        protected AppStoreDataManager DataManager
        {
            get
            {
                // Builds a new data manager with the current credentials on every access, so a
                // sign-in change applies on the next load; each access also makes a fresh client.
                var authentication = new authentication
                    {
                        username = WindowsModeler.Container.MxID.UserName,
                        password = WindowsModeler.Container.MxID.Password
                    };

                var dataManager = new AppStoreDataManager(authentication, WindowsModeler.Container.GetAppStoreServiceName(), MAX_NUMBER_OF_APPS);
                return dataManager;
            }
        }
        
        protected override void LoadData()
        {
            try
            {
                // Assigned inside the progress callback; if that callback is never run, an empty
                // list is shown.
                var objects = Enumerable.Empty<U>();
                ProgressUtil.Do(
                    loadingMessage,
                    () => objects = this.DoLoadData());
                Refresh(objects);
            }
            catch(Progress.ProgressException ex)
            {
                this.ClearContent();
                // Only ProgressException is caught, and its InnerException is read without a null
                // check.
                Dialogs.Info("Unable to connect to the Zenranix AppStore.", ex.InnerException.ToString());
            }
        }

        private void Refresh(IEnumerable<U> objects)
        {
            this.ClearContent();
            SetGotoAppStoreText();

            // Children are replaced completely; the old selection survives only through
            // OnRefreshed and Equals.
            AddRangeContent(objects.Select(o => createControl(this, o)));

            var selectSelectedChild = false;
            if (OnRefreshed != null)
            {
                // A subscriber may return the control to keep selected; with more than one
                // subscriber only the last result is used.
                this.SelectedChild = OnRefreshed(this);
            }

            //match selected child with actual
            if (this.SelectedChild != null)
            {
                // Matches by AppId and points SelectedChild at the new matching child.
                var previousChild = (T)this.SelectedChild;
                this.SelectedChild = this.Children.FirstOrDefault(uc => previousChild.Equals((T)uc));
                selectSelectedChild = this.SelectedChild != null;
            }

            if (!selectSelectedChild)
            {
                // Falls back to the first child, or null when the list is empty; SelectChild then
                // passes null on to MakeVisible.
                this.SelectedChild = this.Children.FirstOrDefault();
            }

            this.SelectChild((T) this.SelectedChild);
        }

        /// <summary>
        /// This method determines whether borders should be applied
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [apply border]; otherwise, <c>false</c>.
        /// </value>
        protected virtual bool ApplyBorders
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Paints the borders of the children.
        /// </summary>
        /// <param name="highlightcontrol">The control to highlight.</param>
        /// <param name="darkblue">Set to <c>true</c> to paint the border of the selected child dark blue.</param>
        /// <param name="darkgray">Set to <c>true</c> to paint the border of the highlighted control dark gray.</param>
        private void PaintBorders(T highlightcontrol, bool darkblue, bool darkgray)
        {
            if (!this.ApplyBorders)
            {
                return;
            }

            foreach (var child in this.Children)
            {
                (this.GetBorder((T) child)).BorderBrush = new SolidColorBrush(WpfColorUtil.LightGray);
            }

            if (darkgray && highlightcontrol != null)
            {
                this.GetBorder(highlightcontrol).BorderBrush = new SolidColorBrush(WpfColorUtil.DarkGray);
            }

            // Painted last, so when the selected tile is also hovered it stays dark blue.
            if (darkblue && this.SelectedChild != null)
            {
                this.GetBorder((T)this.SelectedChild).BorderBrush = new SolidColorBrush(WpfColorUtil.DarkBlue);
            }
        }

        public void SelectChild(T control)
        {
            this.SelectedChild = control;
            // Repaints before raising the event, so handlers already see the new border colors.
            this.PaintBorders(default(T), true, false);
            this.RaiseControlSelected(control);
            this.MakeVisible(control);
        }

        private void MakeVisible(T control)
        {
            // Rebuilds visibility from the current start before checking whether the control
            // already fits.
            this.SetVisibility();
            if (this.FullyVisibleChildren.Contains(control))
            {
                return;
            }
            
            if (this.PartlyVisibleChildren.Contains(control))
            {
                // A partly visible control is first shifted in by one step; the shift below then
                // moves it to the start of the strip.
                DoScrollRight(1);
            }

            //scroll to the right as many times as needed to make the control appear at the suitable location
            DoScrollRight(this.Children.IndexOf(control) - FirstVisibleChildIndex);
        }

        /// <summary>
        /// Highlights the given control with a dark-gray border
        /// </summary>
        /// <param name="highlightcontrol">The control to highlight.</param>
        public void Highlight(T highlightcontrol)
        {
            PaintBorders(highlightcontrol, true, true);
        }

        /// <summary>
        /// Removes the highlight by setting a light-gray border on all but the selected child
        /// </summary>
        public void UnHighlight()
        {
            // Same painting as after a selection: only the selected tile stays marked.
            PaintBorders(default(T), true, false);
        }

        /// <summary>
        /// Raises the control selected.
        /// </summary>
        /// <param name="control">The control.</param>
        private void RaiseControlSelected(T control)
        {
            if (this.OnControlSelected != null)
            {
                this.OnControlSelected(control);
            }
        }

        protected abstract IEnumerable<U> DoLoadData();
        protected abstract Border GetBorder(T control);
    }
}
