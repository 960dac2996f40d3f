/*
 * Describes a tab control as a list of page specs, each a GroupBase with a caption and a default
 * flag, and builds or updates the WinForms TabControl for it. On update, each new page is matched
 * by caption to a page of the previous spec. A matched page keeps its TabPage, an unmatched one
 * gets a new TabPage, and TabPages left unused are removed. The control's height is the tallest
 * page plus the tab strip and margins.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
    public class TabControlSpec : FormElement
    {
        /// <summary>
        /// Height kept for the tab strip and subtracted from the control height to get the room for
        /// page content.
        /// </summary>
        private const int TAB_HEIGHT = 26;

        private readonly List<TabPageSpec> pages;

        public TabControlSpec()
        {
            pages = new List<TabPageSpec>();
        }

        public TabPageSpec AddTabPage(string caption)
        {
            return AddTabPage(caption, false);
        }

        public IList<TabPageSpec> Pages
        {
            get { return pages; }
        }

        public TabPageSpec AddTabPage(string caption, bool isDefault)
        {
            var page = new TabPageSpec(caption, isDefault);
            pages.Add(page);
            return page;
        }

        /// <summary>
        /// Matches by exact caption, so repeated calls with the same caption return the same page.
        /// </summary>
        public TabPageSpec FindOrCreateTabPage(string caption)
        {
            return pages.Find(p => p.Caption == caption) ?? AddTabPage(caption);
        }

        internal override bool IsResizable
        {
            get { return pages.Any(p => p.IsResizable); }
        }

        public override IEnumerable<IHasChildren> Children
        {
            get { return pages.Cast<IHasChildren>(); }
        }

        internal override Control CreateControl(IPropertiesControl propertiesControl)
        {
            return new TabControl();
        }

        internal override int UpdateControl(IPropertiesControl propertiesControl, Control control, FormElement oldElement)
        {
            var maxHeight = 0;
            var tabControl = ((TabControl) control);
            var usedTabPages = new List<TabPage>();
            // Works on a copy so that matched pages can be removed, which lets each old page be
            // taken over at most once even when captions repeat.
            var oldTabPages = ((TabControlSpec) oldElement).Apply(e => e.pages.ToList(), new List<TabPageSpec>());

            foreach (var child in pages)
            {
                var oldChild = oldTabPages.FirstOrDefault(e => e.IsEquivalentTo(child));
                if (oldChild != null)
                    oldTabPages.Remove(oldChild);
                TabPageSpec page = oldChild;
                TabPageSpec config = child;

                TabPage tabPage;
                if (page == null)
                {
                    tabPage = new TabPage(config.Caption) {UseVisualStyleBackColor = true, Width = tabControl.Width};
                    tabControl.TabPages.Add(tabPage);
                    // Only newly created pages can be selected as default, so a rebuild keeps the
                    // tab the user had selected.
                    if (config.IsDefault)
                        tabControl.SelectTab(tabPage);
                }
                else
                {
                    tabPage = page.CachedControl;
                }
                usedTabPages.Add(tabPage);
                // Caching the TabPage on the new spec lets the next update and FixPageHeights find
                // it.
                config.CachedControl = tabPage;
                // Page content starts 6 pixels from the left and top and is 12 pixels narrower
                // than the page.
                var pageHeight = config.FillControls(propertiesControl, page, tabPage, tabPage.Width - 12, 6, 6);

                maxHeight = System.Math.Max(maxHeight, pageHeight);
            }
            DeleteUnusedTabPages(tabControl, usedTabPages);
            // Example: a tallest page of 200 gives 200 + 26 + 12 = 238.
            var h = maxHeight + TAB_HEIGHT + 12;
            return h;
        }

        private static void DeleteUnusedTabPages(TabControl tabControl, List<TabPage> usedTabPages)
        {
            // The list is copied with ToList before any page is removed, and pages are compared by
            // reference.
            tabControl.TabPages.Cast<TabPage>().Where(t => !usedTabPages.Contains(t)).ToList().ForEach(tabControl.TabPages.Remove);
        }

        internal override bool IsEquivalentTo(FormElement that)
        {
            return that is TabControlSpec;
        }

        /// <summary>
        /// Children are laid out into the control height minus the tab strip and a 6-pixel margin.
        /// </summary>
        internal override void ApplyResizable()
        {
            FixPageHeights();

            int maxHeight = CachedControl.Height - TAB_HEIGHT;
            int childrenHeight = maxHeight - 6; // margin

            foreach (var page in pages)
                page.RelayoutControls(childrenHeight);
        }

        /// <summary>
        /// Only pages whose TabPage is currently not visible are resized, to the control height
        /// minus the tab strip.
        /// </summary>
        internal void FixPageHeights()
        {
            var maxHeight = CachedControl.Height - TAB_HEIGHT;
            foreach (var p in pages)
            {
                if (!p.CachedControl.Visible)
                 if (p.CachedControl.Height != maxHeight) p.CachedControl.Height = maxHeight;
            }
        }
    }

    [DebuggerDisplay("PropertyTabPage {Caption}")]
    public class TabPageSpec : GroupBase
    {
        public TabPageSpec(string caption, bool isDefault)
        {
            Caption = caption;
            IsDefault = isDefault;
        }

        internal string Caption { get; private set; }

        internal bool IsDefault { get; private set; }

        public TabPage CachedControl { get; set; }

        /// <summary>
        /// Page equivalence is decided by caption alone.
        /// </summary>
        internal bool IsEquivalentTo(TabPageSpec that)
        {
            return that.Caption == Caption;
        }
    }
}
