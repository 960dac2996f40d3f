/*
 * A horizontal strip of fixed-width child controls that pages left and right by toggling each
 * child's Visibility instead of scrolling. The non-generic base handles layout, the arrow buttons,
 * and the marketplace link or sign-in prompt. The generic subclass loads items under a progress
 * dialog and builds one tile per item through createControl. It also restores the previous
 * selection after each refresh and paints borders for the selected and hovered tiles. The index of
 * the first Visible child acts as the scroll offset, so every layout pass keeps earlier children
 * Collapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JetBrains.Annotations;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UserManagement;
using PrivacyType = Zenranix.Modeler.AppStoreConnector.PrivacyType;
using NotNull = Zenranix.Common.NotNullAttribute;

namespace Zenranix.Modeler.Integration.View.Windows.ViewPlugins
{
	public abstract partial class ScrollContainer : UserControl {
		private readonly ISignInManager signInManager;
		/// <summary>
		/// Subcategory opened when the marketplace link is followed; it stays null unless a
		/// subclass assigns it.
		/// </summary>
		protected MxSubcategory appStoreCategory;
		/// <summary>
		/// Height of the marketplace link row; 0 hides it.
		/// </summary>
		private const double GO_TO_APP_STORE_HEIGHT = 30;
		private const double SCROLL_WIDTH = 20;

		protected string appStoreMessage = "Go to Marketplace";
        protected string signInMessage = "Sign in to the Zenranix Marketplace to load more layouts.";

		protected ScrollContainer() {
			InitializeComponent();
			this.signInManager = ServiceLocator.Resolve<ISignInManager>();
			this.SetShowGoToAppStore(false);
			this.SetShowScrolls();
		}

		protected void SetShowGoToAppStore(bool value) {
			this.goToAppStoreColumnDefinition.Height = new GridLength(value ? GO_TO_APP_STORE_HEIGHT : 0);
		}

		private void SetShowScrolls() {
			this.LeftScrollColumnDefinition.Width = new GridLength(SCROLL_WIDTH);
			this.RightScrollColumnDefinition.Width = new GridLength(SCROLL_WIDTH);
		}

		/// <summary>
		/// Passing minus the first visible index makes start plus scroll zero, so scrolling left
		/// always jumps back to the first child rather than by one page.
		/// </summary>
		private void ScrollLeft_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			DoScrollLeft(-FirstVisibleChildIndex);
		}

		private void ScrollRight_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// Moves by the number of fully visible children, capped by how many are not fully
			// visible. With 10 children, 4 fully visible moves 4 and 7 fully visible moves 3.
			int numberOfScrollItems = Math.Min(FullyVisibleChildren.Count(), Children.Count() - FullyVisibleChildren.Count());
			DoScrollRight(numberOfScrollItems);
		}

		private void DoScrollLeft(int offset) {
			this.SetChildrenVisibility(offset);
			this.SetScrollbarVisibility();
		}

		protected void DoScrollRight(int offset) {
			this.SetChildrenVisibility(offset);
			this.SetScrollbarVisibility();
		}

		private bool CanScrollLeft() {
			return FirstVisibleChildIndex > 0;
		}

        /// <summary>
        /// Only Visible children are summed, so this is true when the last shown child extends past
        /// the content column's width.
        /// </summary>
        private bool CanScrollRight()
        {
            double totalWidthOfVisibleChildren = VisibleChildren.Sum(a => a.Width);
			return contentColumnDefinition.ActualWidth < totalWidthOfVisibleChildren;
		}

		private void ScrollLeft_OnMouseEnter(object sender, MouseEventArgs e) { this.ScrollLeft.Background = new SolidColorBrush(WpfColorUtil.DarkGray); }
		private void ScrollRight_OnMouseEnter(object sender, MouseEventArgs e) { this.ScrollRight.Background = new SolidColorBrush(WpfColorUtil.DarkGray); }

		private void ScrollLeft_OnMouseLeave(object sender, MouseEventArgs e) { this.ScrollLeft.Background = new SolidColorBrush(WpfColorUtil.LightGray); }
		private void ScrollRight_OnMouseLeave(object sender, MouseEventArgs e) { this.ScrollRight.Background = new SolidColorBrush(WpfColorUtil.LightGray); }

		/// <summary>
		/// On resize, the strip is laid out again from the current offset without moving, and the
		/// arrows are recomputed.
		/// </summary>
		private void ScrollContainer_OnSizeChanged(object sender, SizeChangedEventArgs e) { SetVisibility(); }

		protected UserControl SelectedChild { get; set; }

		protected void SetVisibility() {
			this.SetChildrenVisibility(0);
			this.SetScrollbarVisibility();
		}

		private void SetScrollbarVisibility() {
			this.ScrollLeft.Visibility = CanScrollLeft() ? Visibility.Visible : Visibility.Hidden;
			this.ScrollRight.Visibility = CanScrollRight() ? Visibility.Visible : Visibility.Hidden;
		}

		/// <summary>
		/// Starting at index start plus scroll, children are shown while the running width is still
		/// below the column width, so the last shown one may be cut off. With a 300 column and
		/// 120-wide children from start 0, the running widths are 0, 120 and 240, so indexes 0, 1
		/// and 2 show and 3 onward are hidden.
		/// </summary>
		private void SetChildrenVisibility(int scroll) {
					int startIndex = FirstVisibleChildIndex;
					double availableWidth = contentColumnDefinition.ActualWidth;

					double totalwidth =0;
					foreach (var child in Children.ToList()) {
						if (Children.IndexOf(child) >= startIndex+scroll && totalwidth <availableWidth) {
							child.Visibility = Visibility.Visible;
							totalwidth += child.Width;
						} else {
							// Collapsed before the start, so the StackPanel reserves no width for them.
							child.Visibility = Children.IndexOf(child) < startIndex + scroll ? Visibility.Collapsed : Visibility.Hidden;
						}
					}
		}

		/// <summary>
		/// Cast assumes every panel child is a UserControl and throws otherwise.
		/// </summary>
		protected IEnumerable<UserControl> Children => pnlContent.Children.Cast<UserControl>(); //All Children
		private IEnumerable<UserControl> VisibleChildren => this.Children.Where(a => a.Visibility == Visibility.Visible);
		/// <summary>
		/// Adds Visible children while their summed width stays below the column width, stopping at
		/// the first that reaches or passes it. With the 300/120 example this yields indexes 0 and
		/// 1, and index 2 counts as partly visible.
		/// </summary>
		protected IEnumerable<UserControl> FullyVisibleChildren
		{
			get {
				List<UserControl> result = new List<UserControl>();
                double width = 0;
                double availableWidth = contentColumnDefinition.ActualWidth;
                foreach (var child in VisibleChildren) {
                    width += child.Width;
                    if (width >= availableWidth) {
                        break;
                    }
					result.Add(child);
				}
				return result;
			}
		}
		protected IEnumerable<UserControl> PartlyVisibleChildren => this.VisibleChildren.Except(FullyVisibleChildren);
		/// <summary>
		/// Index of the first Visible child, which serves as the current scroll offset.
		/// </summary>
		protected int FirstVisibleChildIndex => this.Children.IndexOf(a => a.Visibility == Visibility.Visible);

		private void TxtGotoAppStore_OnMouseDown(object sender, MouseButtonEventArgs e) {
			this.DoGotoAppStore();
		}

		private void DoGotoAppStore() {
            // Signed-in users get the store pane showing public apps in appStoreCategory.
            // Otherwise, a successful sign-in reloads the data so the link text and items match
            // the new state.
            if (signInManager.IsUserSignedIn) {
                // The built App Store pane (015's Marketplace tab) in place of the main form's, which nothing sets.
                var appStore = ServiceLocator.Resolve<Core.View.AppStore.IAppStoreManager>();
                appStore.Show();
                appStore.Control.SetPrivacyType(PrivacyType.Public);
                appStore.Control.OpenSubCategory(appStoreCategory);
			} else {
                if (signInManager.SignIn()) {
                    LoadData();
                }
            }
		}

		protected void SetGotoAppStoreText() {
            if (signInManager.IsUserSignedIn) {
                this.txtGotoAppStore.Text = this.appStoreMessage;
            } else {
                this.txtGotoAppStore.Text = this.signInMessage;
            }
		}

		protected void ClearContent() {
			this.pnlContent.Children.Clear();
		}

		protected void AddRangeContent<T>([NotNull] IEnumerable<T> uiElements) where T : UIElement {
			foreach (var uiElement in uiElements) {
				this.pnlContent.Children.Add(uiElement);
			}
		}

		/// <summary>
		/// Also called after a successful sign-in from the marketplace link.
		/// </summary>
		protected abstract void LoadData();
	}

	/// <summary>
	/// T is the tile control, whose equality lets the selection survive refreshes; U is the data
	/// item each tile is built from.
	/// </summary>
	public abstract class ScrollContainer<T, U> : ScrollContainer where T : UserControl, IEquatable<T>
    {
        private const string loadingMessage = "Loading...";
        /// <summary>
        /// Passed to every data manager this class creates.
        /// </summary>
        private const int MAX_NUMBER_OF_APPS = 9;

        private readonly IAppStoreDataManagerFactory appStoreDataManagerFactory;

        /// <summary>
        /// Refresh calls this once per item to build its tile, so it must be set before LoadData
        /// runs.
        /// </summary>
        protected Func<ScrollContainer<T, U>, U, T> createControl;
		public event Action<T> OnControlSelected;
		/// <summary>
		/// When subscribed, its result replaces the remembered selection before matching; with
		/// several handlers only the last one's return value is used.
		/// </summary>
		public event Func<ScrollContainer<T, U>, T> OnRefreshed;

        protected ScrollContainer()
        {
            this.appStoreDataManagerFactory = ServiceLocator.Resolve<IAppStoreDataManagerFactory>();
		}

        protected AppStoreDataManager GetAppStoreDataManager()
        {
            return appStoreDataManagerFactory.Create(MAX_NUMBER_OF_APPS);
        }

		/// <summary>
		/// Runs DoLoadData inside ProgressUtil.Do, then rebuilds the strip. A ProgressException
		/// empties the strip and shows the inner exception's text.
		/// </summary>
		protected override void LoadData() {
			try {
				IEnumerable<U> items = Enumerable.Empty<U>();

				ProgressUtil.Do(loadingMessage, () => {
					items = this.DoLoadData(); 
				});
					
				this.Refresh(items);
			} catch (ProgressException e) {
				ClearContent();
				Dialogs.Info("Unable to connect to the Zenranix Marketplace.", e.InnerException.ToString());
			}
		}

		
		protected abstract IEnumerable<U> DoLoadData();
		
		/// <summary>
		/// Rebuilds all tiles, then chooses the selection. The OnRefreshed result, or else the
		/// previous selection, is matched by equality against the new tiles. Without a match the
		/// first tile is chosen, or null when there are none.
		/// </summary>
		private void Refresh(IEnumerable<U> objects) {
			this.ClearContent();
			this.SetGotoAppStoreText();
			this.AddRangeContent(objects.Select(o => createControl(this, o)));
			bool nextSelectedChildFound = false;
			
			if (OnRefreshed != null) {
				this.SelectedChild  = OnRefreshed(this);
			}
			
			if(SelectedChild != null) {
				// The old tile instance is no longer in the panel, so it is swapped for the new
				// tile that equals it.
				UserControl matchingChild = Children.FirstOrDefault(uc => ((IEquatable<T>)SelectedChild).Equals((T)uc));
				nextSelectedChildFound = matchingChild != null;
				this.SelectedChild = matchingChild;
			}
			if (!nextSelectedChildFound)
            {
				this.SelectedChild = Children.FirstOrDefault();
			}
			this.SelectChild((T)SelectedChild);
		}

		private bool ApplyBorders {
			get { return true; }
		}

		protected abstract Border GetBorder(T control);

		/// <summary>
		/// Resets every border to light gray, then darkens the hovered tile, then the selected one,
		/// so a hovered selected tile stays blue.
		/// </summary>
		private void PaintBorders(T highlightcontrol, bool darkblue, bool darkgray)
        {
			if (!ApplyBorders) {
				return;
			}
			foreach (var uc in this.Children) {
				GetBorder((T)uc).BorderBrush = new SolidColorBrush(WpfColorUtil.LightGray);
			}
			if (darkgray && highlightcontrol != null) {
				GetBorder(highlightcontrol).BorderBrush = new SolidColorBrush(WpfColorUtil.DarkGray);
			}
			if (darkblue && this.SelectedChild != null) {
                GetBorder((T)SelectedChild).BorderBrush = new SolidColorBrush(WpfColorUtil.DarkBlue);
			}
		}

		/// <summary>
		/// Stores the selection, repaints borders, notifies subscribers and then pages the strip so
		/// the tile is on screen.
		/// </summary>
		public void SelectChild(T control) {
			this.SelectedChild = control;
			this.PaintBorders(null, true, false);
			this.RaiseControlSelected(control);
			this.MakeVisible(control);
		}

		/// <summary>
		/// A fully visible tile needs no move. Otherwise the strip shifts until the tile is the
		/// first shown: from offset 0, tile 5 moves by 5. A partly visible tile 2 first moves by 1,
		/// then by 2 minus 1.
		/// </summary>
		private void MakeVisible(T control) {
			this.SetVisibility();
			if (FullyVisibleChildren.Contains(control)) {
				return;
			}
			if (this.PartlyVisibleChildren.Contains(control)) {
				DoScrollRight(1);
			}
			DoScrollRight(this.Children.IndexOf(control) - FirstVisibleChildIndex);
		}

		public void Highlight(T highlightcontrol) {
			this.PaintBorders(highlightcontrol, true, true);
		}

		public void UnHighlight() {
			this.PaintBorders(null, true, false);
		}

		private void RaiseControlSelected(T control) {
			OnControlSelected?.Invoke(control);
		}
	}

	/// <summary>
	/// Fixed colors for borders and arrow buttons; DarkGray is System.Drawing's named color copied
	/// channel by channel.
	/// </summary>
	public static class WpfColorUtil
	{
		private static Color ToColor(this System.Drawing.Color color) {
			return Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		public static Color DarkBlue { get; } = Color.FromRgb(0, 121, 195);
		public static Color DarkGray { get; } = System.Drawing.Color.DarkGray.ToColor();
		public static Color LightGray { get; } = Color.FromRgb(225, 225, 225);
	}
}
