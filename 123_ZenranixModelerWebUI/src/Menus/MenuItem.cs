/*
 * Models menus as a tree: a MenuDocument owns one MenuItemCollection, which holds the top
 * MenuItems, and each MenuItem holds its own sub items. Every owned value (caption and alternative
 * text, icon, action, sub items, item collection) is kept in an undo-aware field, and its setter
 * or AddItem points the value's Container at the new owner. Check walks the tree from the document
 * through the collection to every item and its action, and Depth is computed recursively over the
 * same tree.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Icons;

namespace Zenranix.Modeler.WebUI.Menus
{
    /// <summary>
    /// An item of a menu (a navigation profile's menu or a menu document): a caption, an icon, the
    /// action it runs when clicked, and sub items.
    /// </summary>
    [ModelClass("Menus", "MenuItem", SdkName = "Menus$MenuItem")]
    public sealed class MenuItem : DocumentObject<IMenuItemContainer>, IMenuItem, IMenuItemContainer, IActionContainer, IIconProvider, IHasTexts, ICheckable
    {
        private readonly UndoAware<Text> _captionText;
        private readonly UndoAware<Icon> _icon;
        private readonly UndoAware<ClientAction> _action;
        private readonly UndoAware<ImageIdentifier> _oldImageId;
        private readonly UndoAware<Text> _alternativeText;
        private readonly UndoAwareList<MenuItem> items;

        public MenuItem(IMenuItemContainer container, string languageCode, string caption) : base(container)
        {
            _captionText = new UndoAware<Text>(this, null);
            _icon = new UndoAware<Icon>(this, null);
            _action = new UndoAware<ClientAction>(this, null);
            _oldImageId = new UndoAware<ImageIdentifier>(this, null);
            _alternativeText = new UndoAware<Text>(this, null);
            items = new UndoAwareList<MenuItem>(this);
            // A null language code gives an empty Text; otherwise the Text is made with the
            // language code and caption.
            CaptionText = languageCode == null ? new Text(this) : new Text(this, languageCode, caption);
            // Alternative text starts as an empty Text, not null, although the setter accepts
            // null.
            AlternativeText = new Text(this);
            // Starts with DoNothingClientAction; the setter still accepts null, which is why Check
            // reads Action with ?.
            Action = new DoNothingClientAction(this);
        }

        public MenuItem(IMenuItemContainer container, string caption) : this(container, null, caption)
        {
            // The chained constructor got a null language code and so made an empty Text; the
            // caption is written into it here.
            CaptionText.CurrentText = caption;
        }

        [UsedImplicitly]
        private MenuItem(IMenuItemContainer container) : this(container, null, "")
        {
        }

        [ModelProperty("Caption", RetentionType.Owned, SdkName = "caption", IsPublic = true)]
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

        /// <summary>
        /// Never null: a missing CaptionText or text gives "".
        /// </summary>
        public string Caption => CaptionText?.CurrentText ?? "";

        [ModelProperty("AlternativeText", RetentionType.Owned, SdkName = "alternativeText", Optional = true)]
        public Text AlternativeText
        {
            get { return _alternativeText.Value; }
            set
            {
                _alternativeText.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Icon", RetentionType.Owned, SdkName = "icon", Optional = true, IsPublic = true)]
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

        /// <summary>
        /// The image of the item before items had icons; the conversion turns it into an image icon.
        /// </summary>
        [ModelProperty("Image", RetentionType.Model, Optional = true)]
        public ImageIdentifier OldImageId
        {
            get { return _oldImageId.Value; }
            set { _oldImageId.Value = value; }
        }

        [ModelProperty("Action", RetentionType.Owned, SdkName = "action", IsPublic = true)]
        public ClientAction Action
        {
            get { return _action.Value; }
            set
            {
                _action.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Items", RetentionType.Owned, SdkName = "items", Mergeable = true, IsPublic = true)]
        public IList<MenuItem> Items => items;

        /// <summary>
        /// The page the item opens; null when it does something else.
        /// </summary>
        public ISecuredDocument Target => (Action as OpenPageClientAction)?.PageSettings?.Page;

        /// <summary>
        /// Appends after the last sub item.
        /// </summary>
        public void AddItem(MenuItem item) => AddItem(item, items.Count);

        public void AddItem(MenuItem item, int index)
        {
            items.Insert(index, item);
            // The Container is set after insertion so the item belongs to this item and not to its
            // previous owner.
            item.Container = this;
        }

        public void DeleteItem(MenuItem item) => items.Remove(item);

        public ActionConfig GetActionConfig(ClientAction clientAction)
        {
            // A menu item has no enclosing entity, so null is passed where widgets pass one.
            return new ActionConfig(null, "On click");
        }

        public void CollectTexts(TextOccurrences occurrences)
        {
            // CaptionText is added without a null check, unlike AlternativeText.
            occurrences.AddOccurrence(this, CaptionText);
            if (AlternativeText != null)
                occurrences.AddOccurrence(this, AlternativeText);
        }

        public void Check(IProblems problems)
        {
            // Checks the action, then recurses into every sub item, depth first.
            Action?.Check(problems);
            foreach (var item in items)
                item.Check(problems);
        }

        public override string GetHelpPageName() => "menu";
    }

    /// <summary>
    /// The top items of a menu.
    /// </summary>
    [ModelClass("Menus", "MenuItemCollection", SdkName = "Menus$MenuItemCollection")]
    public sealed class MenuItemCollection : DocumentObject<IDocumentObject>, IMenuItemCollection, IMenuItemContainer
    {
        private readonly UndoAwareList<MenuItem> items;

        public MenuItemCollection(IDocumentObject container) : base(container)
        {
            items = new UndoAwareList<MenuItem>(this);
        }

        [ModelProperty("Items", RetentionType.Owned, SdkName = "items", Mergeable = true, IsPublic = true)]
        public IList<MenuItem> Items => items;

        /// <summary>
        /// The number of levels of the menu: 0 when empty, 1 when there are no sub items.
        /// </summary>
        public int Depth => items.Count == 0 ? 0 : 1 + items.Select(ItemDepth).Max();

        /// <summary>
        /// An item without sub items counts 0. For top items A (child B, which has child C) and D:
        /// C gives 0, B gives 1, A gives 2 and D gives 0, so Depth is 1 + 2 = 3.
        /// </summary>
        private static int ItemDepth(MenuItem item) => item.Items.Count == 0 ? 0 : 1 + item.Items.Select(ItemDepth).Max();

        public void AddItem(MenuItem item) => AddItem(item, items.Count);

        public void AddItem(MenuItem item, int index)
        {
            items.Insert(index, item);
            // Reparents the item to this collection after insertion.
            item.Container = this;
        }

        public void DeleteItem(MenuItem item) => items.Remove(item);

        public void Clear() => items.Clear();

        public void Check(IProblems problems)
        {
            foreach (var item in items)
                item.Check(problems);
        }
    }

    /// <summary>
    /// A menu document: a menu that menu widgets (menu bar, navigation tree) show.
    /// </summary>
    [ModelClass("Menus", "MenuDocument", SdkName = "Menus$MenuDocument")]
    public sealed class MenuDocument : NamedDocument, ICheckable
    {
        private readonly UndoAware<MenuItemCollection> _itemCollection;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private MenuDocument(IFolder container) : this(container, "")
        {
        }

        public MenuDocument(IFolder container, string name) : base(container, name)
        {
            _itemCollection = new UndoAware<MenuItemCollection>(this, null);
            // Every document starts with an empty collection that it owns.
            ItemCollection = new MenuItemCollection(this);
        }

        [ModelProperty("ItemCollection", RetentionType.Owned, SdkName = "itemCollection", IsPublic = true)]
        public MenuItemCollection ItemCollection
        {
            get { return _itemCollection.Value; }
            set
            {
                _itemCollection.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Built on each read from the module's identifier and the current name, so it follows
        /// renames; `new` hides the base Identifier with the menu-specific type.
        /// </summary>
        public new MenuDocumentIdentifier Identifier => new MenuDocumentIdentifier(GetModule().Identifier, Name);

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Document checks run first, then every item in the collection.
            ItemCollection.Check(problems);
        }

        public override string GetHelpPageName() => "menu";
    }
}
