/*
 * Models one tab of a native bottom bar: a reference to a page, a caption text the tab owns and an
 * optional icon it owns. Each value is kept in a holder created with the tab as owner. Setting the
 * caption or the icon also points that object's Container back at the tab. Check reports a page
 * reference that no longer resolves, and CollectUsages registers the same reference so that the
 * page's usages include the tab.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Icons;

namespace Zenranix.Modeler.WebUI.Native.Navigation
{
    /// <summary>
    /// A tab of the native app's bottom bar: the page it opens, with a caption and an icon.
    /// </summary>
    [ModelClass("Navigation", "BottomBarItem", SdkName = "Navigation$BottomBarItem")]
    public sealed class BottomBarItem : DocumentObject<NativeNavigationProfile>, IHasUsages, ICheckable
    {
        private readonly UndoAware<PageIdentifier> _pageId;
        private readonly UndoAware<Text> _captionText;
        private readonly UndoAware<Icon> _icon;

        public BottomBarItem(NativeNavigationProfile container) : base(container)
        {
            _pageId = new UndoAware<PageIdentifier>(this, null);
            _captionText = new UndoAware<Text>(this, null);
            _icon = new UndoAware<Icon>(this, null);
            // Assigned through the setter after the holders exist, so a new tab always starts with
            // a caption whose Container is this tab; the icon stays null until it is set.
            CaptionText = new Text(this);
        }

        [ModelProperty("Page", RetentionType.Model, SdkName = "page", Optional = true)]
        public PageIdentifier PageId
        {
            get { return _pageId.Value; }
            set { _pageId.Value = value; }
        }

        [CanBeNull]
        public Page Page => PageId.ApplyResolve(this);

        [ModelProperty("Caption", RetentionType.Owned, SdkName = "caption")]
        public Text CaptionText
        {
            get { return _captionText.Value; }
            set
            {
                _captionText.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Icon", RetentionType.Owned, SdkName = "icon", Optional = true)]
        public Icon Icon
        {
            get { return _icon.Value; }
            set
            {
                _icon.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public void Check(IProblems problems)
        {
            // A tab without a page passes, because the property is optional. Only a reference that
            // is set but resolves to no page is reported, such as one to a deleted page.
            if (PageId != null && Page == null)
                problems.LegacyAddError("The page '{0}' of the bottom bar item does not exist.", PageId.ToString()).At(this);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, PageId, "Bottom bar item");
        }
    }
}
