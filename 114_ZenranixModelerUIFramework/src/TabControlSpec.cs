/*
 * Describes a tab control whose pages are TabPageSpec groups and keeps a TabControl in sync with
 * it. UpdateControl matches each page spec to the previous spec's page by add-order index and
 * reuses that page's cached Eto TabPage. It creates pages that have no match and removes the ones
 * no longer used. The selected page is filled at once; other pages are filled later through
 * InvokeAsync, counted by updatingPages. Height handling starts at CreateControl, which hooks
 * Load. OnLoaded then hooks SelectedIndexChanged and SizeChanged so switching tabs does not shrink
 * the control below the tallest recorded page. In fast-load mode the selected page is instead
 * pinned to the height given to EnableFastFormLoad.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tabs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using InnerTabControl = Eto.Forms.TabControl;
using InnerTabPage = Eto.Forms.TabPage;
using StackLayout = Eto.Forms.StackLayout;

namespace Zenranix.Modeler.UIFramework
{
    public class TabControlSpec : FluentFormElement<TabControlSpec>
    {
        private readonly List<TabPageSpec> pages = new List<TabPageSpec>();

        private int? initialHeight;
        private int scrollableHeight;
        /// <summary>
        /// Counts page fills queued with InvokeAsync that have not run yet. The next spec reads
        /// this counter through oldElement in UpdateControl.
        /// </summary>
        private int updatingPages;

        public TabControlSpec()
        {
            Margin(8, 0, 8, 0);
        }

        /// <summary>
        /// A positive height wraps every page's layout in a vertically scrolling
        /// MaxHeightScrollable capped at that height; the default 0 means no wrapping.
        /// </summary>
        public TabControlSpec ScrollablePages(int height)
        {
            Validate.Argument(height > 0, nameof(height), "The initial height must be larger than zero.");
            scrollableHeight = height;
            return this;
        }

        public TabPageSpec AddTabPage(LocalizableString caption, bool isDefault = false)
        {
            // The index is the page's position at add time. It does not change when
            // SortPagesByCaption reorders the list.
            var spec = new TabPageSpec(pages.Count, caption, isDefault);
            pages.Add(spec);
            return spec;
        }

        public IList<TabPageSpec> Pages => pages;

        /// <summary>
        /// Returns the first page whose Caption equals the given one; otherwise it appends a new
        /// non-default page.
        /// </summary>
        public TabPageSpec FindOrCreateTabPage(LocalizableString caption) => pages.Find(p => p.Caption == caption) ?? AddTabPage(caption);

        /// <summary>
        /// Setting a height turns on fast load: the selected page is held at this height on resize,
        /// ResetPageHeights is skipped, and only the selected page is filled synchronously on the
        /// first run.
        /// </summary>
        public TabControlSpec EnableFastFormLoad(int initialTabControlHeight)
        {
            initialHeight = initialTabControlHeight;
            return this;
        }

        public void SortPagesByCaption()
        {
            // Compares captions as strings using the current UI culture. Page indexes are
            // untouched, so matching against old pages still follows add order.
            pages.Sort((x, y) => string.Compare((string) x.Caption, (string) y.Caption, Localizations.CurrentUICulture, CompareOptions.None));
        }

        #region FormElement overrides

        /// <summary>
        /// Null when no control is cached yet or the cached control is not a TabControl.
        /// </summary>
        public int? SelectedIndex => (CachedControl as TabControl)?.SelectedIndex;
        public event Action SelectedIndexChanged;

        internal override bool HasDynamicWidth
        {
            get { return pages.Any(p => p.HasDynamicWidth); }
        }

        internal override bool IsResizable
        {
            get { return pages.Any(p => p.IsResizable); }
        }

        internal override bool StretchVertically
        {
            // The tab control stretches vertically whatever its pages report, unlike the two flags
            // above, which depend on whether any page is dynamic or resizable.
            get { return true; }
        }

        public override IEnumerable<IGroup> Groups
        {
            get { return pages; }
        }

        internal override Eto.Forms.Control CreateControl(IUIFrameworkControlInner _)
        {
            TabControl result = new TabControl(!EnableFastLoad);
            result.Load += OnLoaded;
            return result;
        }

        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Eto.Forms.Control control, FormElement oldElement)
        {
            TabControl tabControl = (TabControl) control;
            // A control with no pages yet has just been created, so this is the first update.
            bool firstRun = !tabControl.Pages.Any();

            // This runs only on a later update while the previous spec still has queued page
            // fills. The empty Invoke then happens only if the control is not nested inside
            // another TabControl.
            if (oldElement is TabControlSpec thatTabs && thatTabs.updatingPages > 0 && !firstRun)
            {
                // If we're in recursion, jump out to at least schedule the rest
                if (!tabControl.Parents.Any(p => p is TabControl))
                {
                    // ReSharper disable once ConvertClosureToMethodGroup
                    propertiesControl.Invoke(() => { }); // let the UI process other events
                }
            }

            InternalUpdateControl(propertiesControl, tabControl, oldElement, firstRun);
        }

        private void InternalUpdateControl(IUIFrameworkControlInner propertiesControl, TabControl tabControl, FormElement oldElement, bool firstRun)
        {
            // True only on the first run without fast load. In that case every page is filled
            // synchronously, not just the selected one.
            bool firstRenderingAfterSelectionChanged = firstRun && !EnableFastLoad;
            List<InnerTabPage> usedTabPages = new List<InnerTabPage>();
            int pageIndex = 0;

            // With no previous TabControlSpec every page counts as new and gets a fresh Eto
            // TabPage.
            List<TabPageSpec> oldPageSpecs = (oldElement as TabControlSpec)?.pages ?? new List<TabPageSpec>();

            tabControl.SuspendLayout();

            foreach (TabPageSpec pageSpec in pages)
            {

                // Matching is by add-order index alone. For example, pages added as A(0), C(1),
                // B(2) and then sorted still pair B with the old spec's page that has index 2.
                TabPageSpec oldPageSpec = oldPageSpecs.FirstOrDefault(e => e.IsEquivalentTo(pageSpec));
                StackLayout pageStackLayout;
                InnerTabPage tabPage;

                if (oldPageSpec == null)
                {
                    (pageStackLayout, tabPage) = CreateTabPage(pageSpec);
                    tabControl.Pages.Insert(pageIndex, tabPage);

                    // The default page is selected only on the first run, so later updates keep
                    // the user's current tab.
                    if (firstRun && pageSpec.IsDefault)
                    {
                        tabControl.SelectedIndex = pageIndex;
                    }
                }
                else
                {
                    tabPage = oldPageSpec.CachedControl;
                    tabPage.Text = (string) pageSpec.Caption;
                    // The cast matches the old page's structure because IsEquivalentTo only pairs
                    // specs that agree on whether pages scroll.
                    if (scrollableHeight > 0)
                    {
                        MaxHeightScrollable scrollable = (MaxHeightScrollable) tabPage.Content;
                        scrollable.MaximumHeight = scrollableHeight;
                        pageStackLayout = (StackLayout) scrollable.Content;
                    }
                    else
                    {
                        pageStackLayout = (StackLayout) tabPage.Content;
                    }
                }

                usedTabPages.Add(tabPage);
                // Caching the page lets the next spec's update find and reuse it through
                // oldPageSpec.CachedControl.
                pageSpec.CachedControl = tabPage;

                if (tabPage == tabControl.SelectedPage || firstRenderingAfterSelectionChanged)
                {
                    // The page is already loaded, we can just call FillControls on it
                    pageSpec.FillControls(propertiesControl, oldPageSpec, pageStackLayout);
                }
                else
                {
                    // The page is not loaded, the tab was not rendering yet, do it asynchronously
                    updatingPages++;
                    // Each queued fill captures this iteration's page spec, old spec and layout,
                    // and decrements the counter only after its fill has run.
                    propertiesControl.InvokeAsync(() =>
                    {
                        pageSpec.FillControls(propertiesControl, oldPageSpec, pageStackLayout);
                        updatingPages--;
                    });
                }

                pageIndex++;
            }

            // Any Eto page not matched or created in the loop is removed. For example, going from
            // three page specs to two drops the third page.
            DeleteUnusedTabPages(tabControl, usedTabPages);
            tabControl.ResumeLayout();

            if (!EnableFastLoad)
            {
                // Without fast load, this stores the selected page's measured size, then sets
                // every page height to -1, which in Eto means automatic sizing.
                ResetPageHeights(tabControl);
            }
        }

        private (StackLayout pageStackLayout, InnerTabPage tabPage) CreateTabPage(TabPageSpec pageSpec)
        {
            var pageStackLayout = new StackLayout { Style = "TabPageLayoutStyle", ID = "TabPage StackLayout" };
            InnerTabPage tabPage;
            if (scrollableHeight > 0)
            {
                // For scroll page we wrap the TabPage into a scrollable
                MaxHeightScrollable scrollable = new MaxHeightScrollable
                {
                    Content = pageStackLayout,
                    Style = "ScrollableVerticalOnly",
                    MaximumHeight = scrollableHeight
                };
                tabPage = new InnerTabPage { Text = (string) pageSpec.Caption, Content = scrollable };
            }
            else
            {
                tabPage = new InnerTabPage { Text = (string) pageSpec.Caption, Content = pageStackLayout };
            }

            return (pageStackLayout, tabPage);
        }

        private static void DeleteUnusedTabPages(InnerTabControl tabControl, IEnumerable<InnerTabPage> usedTabPages)
        {
            // The pages to remove are copied to a list first so Pages is not changed while it is
            // being enumerated.
            tabControl.Pages.Except(usedTabPages).ToList().ForEach(page => tabControl.Pages.Remove(page));
        }

        private static void ResetPageHeights(TabControl tabControl)
        {
            var selectedPageSize = tabControl.SelectedPage.Content.Size;
            tabControl.RequiredPageSizes[tabControl.SelectedIndex] = selectedPageSize;
            foreach (InnerTabPage page in tabControl.Pages)
            {
                page.Content.Height = -1;
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl tabControl = (TabControl)sender;
            EnsureHeight(tabControl);
            SelectedIndexChanged?.Invoke();
        }

        /// <summary>
        /// Raises the selected page so switching tabs does not shrink the control. With
        /// InitialMaxTabPageHeight 300, a selected page of 200 and an inactive maximum of 250
        /// becomes 300. With an inactive maximum of 350 it becomes 350 instead. A selected page of
        /// 400 is left unchanged.
        /// </summary>
        private static void EnsureHeight(TabControl tabControl)
        {
            int selectedPageHeight = tabControl.SelectedPage.Content.Height;
            int maxHeightOfInactivePages = GetMaxHeightOfInactivePages(tabControl);

            if (selectedPageHeight < tabControl.InitialMaxTabPageHeight && maxHeightOfInactivePages < tabControl.InitialMaxTabPageHeight)
            {
                // Set the selected tab page height if both the selected and max height of inactive tabs are smaller than the inital max height
                tabControl.SelectedPage.Content.Height = tabControl.InitialMaxTabPageHeight;
            }
            else if (selectedPageHeight < maxHeightOfInactivePages)
            {
                // Set the selected tab page height if it is smaller than the max height of the inactive tabs
                tabControl.SelectedPage.Content.Height = maxHeightOfInactivePages;
            }
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            TabControl tabControl = (TabControl)sender;

            // Never resize the selected page on size change while fast loading
            if (EnableFastLoad)
            {
                // EnableFastLoad means initialHeight has a value, so reading Value here is safe.
                // The page is pinned and no size is recorded.
                tabControl.SelectedPage.Content.Height = initialHeight.Value;
                return;
            }

            // Zero means the starting height has not been captured yet. The first size change
            // records the tallest page content height as the starting maximum.
            if (tabControl.InitialMaxTabPageHeight == 0)
            {
                tabControl.InitialMaxTabPageHeight = tabControl.Pages.Max(page => page.Content.Height);
            }

            int maxHeightOfInactivePages = GetMaxHeightOfInactivePages(tabControl);

            int selectedPageWidth = tabControl.SelectedPage.Content.Width;
            int selectedPageHeight = tabControl.SelectedPage.Content.Height;

            if (selectedPageHeight < tabControl.InitialMaxTabPageHeight && maxHeightOfInactivePages < tabControl.InitialMaxTabPageHeight)
            {
                // Set the tab page height if both the selected and max height of inactive tabs are smaller than the inital max height
                selectedPageHeight = tabControl.InitialMaxTabPageHeight;
            }

            // When the previous call raised the page to the inactive maximum, this call skips
            // recording its size once, so the raised height is not stored as this page's own
            // requirement. The flag is cleared right after.
            if (!tabControl.AdjustingTabPageSize)
            {
                // For example, a page 400 wide and 200 high with a starting maximum of 300 and an
                // inactive maximum of 250 is recorded as (400, 300) and then raised to 300.
                tabControl.RequiredPageSizes[tabControl.SelectedIndex] = new Eto.Drawing.Size(selectedPageWidth, selectedPageHeight);
            }

            tabControl.AdjustingTabPageSize = false;

            if (tabControl.SelectedPage.Content.Height < selectedPageHeight)
            {
                // Set the tab page height if page height is smaller than the calculated page height
                tabControl.SelectedPage.Content.Height = selectedPageHeight;
            }
            else if (selectedPageHeight < maxHeightOfInactivePages)
            {
                // Set the tab page height if max height of inactive tabs is greater than the calculated page height
                tabControl.AdjustingTabPageSize = true;
                // The flag is set before the height change so the resize this causes does not
                // overwrite the page's recorded size.
                tabControl.SelectedPage.Content.Height = maxHeightOfInactivePages;
            }
        }
        /// <summary>
        /// Handlers are attached each time the control loads and removed on unload; the load
        /// handler stays, so a control shown again gets them back.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            if (sender is TabControl tabControl)
            {
                tabControl.SelectedIndexChanged += OnSelectedIndexChanged;
                tabControl.SizeChanged += OnSizeChanged;
                tabControl.UnLoad += OnUnloaded;
            }
        }

        private void OnUnloaded(object sender, EventArgs e)
        {
           if (sender is TabControl tabControl)
           {
               tabControl.SelectedIndexChanged -= OnSelectedIndexChanged;
               tabControl.SizeChanged -= OnSizeChanged;
               tabControl.UnLoad -= OnUnloaded;
           }
        }

        private static int GetMaxHeightOfInactivePages(TabControl tabControl)
        {
            List<KeyValuePair<int, Eto.Drawing.Size>> tabPageSizes = tabControl.RequiredPageSizes.Where(tabPageSize => tabPageSize.Key != tabControl.SelectedIndex).ToList();

            // Once sizes are recorded for every other page, their maximum alone is used. Otherwise
            // the starting maximum acts as a floor. For example, with 4 pages and recorded
            // inactive heights of 120 and 180 plus a starting maximum of 250, the result is 250.
            // With all three recorded as 120, 180 and 90 it is 180.
            if (tabPageSizes.Any() && tabPageSizes.Count == tabControl.Pages.Count - 1)
            {
                return tabPageSizes.Max(size => size.Value.Height);
            }

            return tabPageSizes.Any()
                ? Math.Max(tabControl.InitialMaxTabPageHeight, tabPageSizes.Max(size => size.Value.Height))
                : tabControl.InitialMaxTabPageHeight;
        }


        private bool EnableFastLoad => initialHeight.HasValue;

        internal override bool IsEquivalentTo(FormElement that)
        {
            // Specs are equivalent only if both wrap pages in scrollables or neither does, which
            // keeps the content casts in InternalUpdateControl valid.
            return that is TabControlSpec thatTabs
                   && ((scrollableHeight == 0 && thatTabs.scrollableHeight == 0)
                       || (scrollableHeight > 0 && thatTabs.scrollableHeight > 0));
        }
        #endregion

        #region Disposing
        internal override void DisposeControl(Eto.Forms.Control control)
        {
            //Controls are created in TabControlSpec.CreateControl(), disposeControls should be called in TabControlSpec.DisposeControl()
            TabControl tabControl = (TabControl)control;
            var pages = tabControl.Pages;
            var scrollablesInPages = pages.Select(page => page.Content).OfType<Eto.Forms.Scrollable>().ToList();
            // Disposes inner controls first: plain page layouts, then the layouts inside
            // scrollables, the scrollables themselves, and the pages. The base then disposes the
            // tab control.
            ControlUtil.DisposeControls(
                pages.Select(page => page.Content).OfType<StackLayout>()
                .Concat(scrollablesInPages.Select(scrollable => scrollable.Content))
                .Concat(scrollablesInPages)
                .Concat(pages));

            base.DisposeControl(tabControl);
        }
        #endregion
    }
}
