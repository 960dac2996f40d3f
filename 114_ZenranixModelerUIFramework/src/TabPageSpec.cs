/*
 * Holds one tab page's caption, whether it is selected on the first display, and the index it
 * received when added. It also caches the Eto TabPage built for it.
 */
using System.Diagnostics;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Internationalization;
using InnerTabPage = Eto.Forms.TabPage;

namespace Zenranix.Modeler.UIFramework
{
    [DebuggerDisplay("TabPageSpec {OriginalValue}")]
    public class TabPageSpec : GroupBase
    {
        private readonly int index;

        internal TabPageSpec(int index, LocalizableString caption, bool isDefault)
        {
            this.index = index;
            Caption = caption;
            IsDefault = isDefault;
        }

        public LocalizableString Caption { get; }

        public bool IsDefault { get; }

        internal InnerTabPage CachedControl { get; set; }

        internal bool IsEquivalentTo(TabPageSpec that)
        {
            // Only the add-order index is compared, so a page whose caption changed still reuses
            // its cached page.
            return that.index == index;
        }
    }
}
