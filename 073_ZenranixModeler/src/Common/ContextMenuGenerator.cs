/*
 * Builds right-click menus for modeler objects: a static constructor registers shared task
 * categories and actions in the global task registry once, and the public methods turn an object's
 * own extra items plus its registered tasks into menu item models. GetMenuItems puts the object's
 * own items first and then appends each non-empty task category behind a separator.
 * CollectMenuItems maps disabled, action and nested-menu tasks to models and recurses for
 * submenus. The legacy entry points produce the same models and convert each one into a Windows
 * Forms tool strip item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Menus;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.EditActions;
using MicroflowExpression = Zenranix.Modeler.Microflows.Expressions.MicroflowExpression;
using ToolStripSeparator = System.Windows.Forms.ToolStripSeparator;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Common
{
    public static class ContextMenuGenerator
    {
        public const string EDIT_CATEGORY = "Edit";
        public const string IMAGE_CATEGORY = "Image";
        public const string CAPTION_CATEGORY = "Captions";
        public const string PROPERTIES_CATEGORY = "Properties";
        private const string IDENTIFIABLE_CATEGORY = "Identifiable";
        /// <summary>
        /// Runs once, before any static member of this class is first used, so every shared task is
        /// registered before a menu is built. The usage finder is resolved here, so it must already
        /// be registered with the service locator when this class is first touched.
        /// </summary>
        static ContextMenuGenerator()
        {
            RegisterEditTasks();
            RegisterHasImageTask();
            RegisterPropertiesTask();
            RegisterHasMultilineCaptionTask();
            RegisterIdentifiableTask(ServiceLocator.Resolve<IUsageFinder>());
        }

        #region Task definitions
        private static void RegisterIdentifiableTask(IUsageFinder usageFinder)
        {
            GlobalTaskRegistry.Instance.RegisterCategory(IDENTIFIABLE_CATEGORY, 70);
            // Both registrations offer the same caption and Ctrl+Alt+F shortcut; the view variant
            // asks the view for its identifiable only when the action runs, not when the menu is
            // built.
            GlobalTaskRegistry.Instance.RegisterType<IIdentifiable>((identifiable, registry) => {
                registry.RegisterAction(
                    "Find usages",
                    () => usageFinder.FindUsages(identifiable),
                    IDENTIFIABLE_CATEGORY,
                    shortcutKeys: Eto.Forms.Keys.F | Eto.Forms.Keys.Control | Eto.Forms.Keys.Alt
                );
            });

            GlobalTaskRegistry.Instance.RegisterType<IIdentifiableView>((view, registry) => {
                registry.RegisterAction(
                    "Find usages",
                    () => usageFinder.FindUsages(view.GetIdentifiable()),
                    IDENTIFIABLE_CATEGORY,
                    shortcutKeys: Eto.Forms.Keys.F | Eto.Forms.Keys.Control | Eto.Forms.Keys.Alt
                );
            });
        }

        private static void RegisterHasImageTask()
        {
            GlobalTaskRegistry.Instance.RegisterCategory(IMAGE_CATEGORY, 48);
            GlobalTaskRegistry.Instance.RegisterType<ICanSelectImage>((hasImage, registry) =>
            {
                // The action is hidden (not registered) only when the context is an IEntity whose
                // IsRemote is true; a context that is not an entity, or is null, leaves it visible.
                if ((hasImage.Context as IEntity)?.IsRemote != true)
                {
                    registry.RegisterAction("Select image...", () => SelectImage(hasImage), IMAGE_CATEGORY);
                }
            });
        }

        private static void SelectImage(ICanSelectImage hasImage)
        {
            // The picker starts from the current image id; nothing changes unless the selector
            // returns a value, so cancelling leaves the image as it was.
            SelectorResult<ImageIdentifier> selectedImageId = CommonSelectors.SelectImage(hasImage.Context, hasImage.ImageId);
            if (selectedImageId.HasValue)
            {
                // The assignment goes through the undo manager so that the image change can be
                // undone.
                UndoManager.Do(hasImage, "select image", () => hasImage.ImageId = selectedImageId.Value);
            }
        }

        private static void RegisterHasMultilineCaptionTask()
        {
            GlobalTaskRegistry.Instance.RegisterCategory(CAPTION_CATEGORY, 49);
            GlobalTaskRegistry.Instance.RegisterType<IHasMultilineCaption>((hasCaption, registry) =>
            {
                registry.RegisterAction("Edit caption", () => {
                    // The editor is prefilled with the current caption, and the caption is written
                    // back only when the dialog reports confirmation, as an undoable property
                    // change on the owning document.
                    StringEditorForm form = new StringEditorForm("Caption", hasCaption.Caption);
                    if (DialogUtils.ShowDialog(form))
                    {
                        UndoManager.PropDo(hasCaption.GetDocument(), "caption", () => hasCaption.Caption = form.Text);
                    }
                }, CAPTION_CATEGORY, shortcutKeys: Eto.Forms.Keys.F2 | Eto.Forms.Keys.Shift);
            });
        }

        private static void RegisterEditTasks()
        {
            GlobalTaskRegistry.Instance.RegisterCategory(EDIT_CATEGORY, 90);
            // Registered for object, so edit actions are offered for every context; this overload
            // also receives the editor, which the edit actions need.
            GlobalTaskRegistry.Instance.RegisterType<object>((editor, o, registry) =>
            {
                EditActionsUI.Instance.RegisterEditActions(registry, editor);
            });
        }

        private static void RegisterPropertiesTask() {
            GlobalTaskRegistry.Instance.RegisterCategory(PROPERTIES_CATEGORY, 100);
            GlobalTaskRegistry.Instance.RegisterType<object>((editor, o, registry) => {
                if (editor.CanEditProperties(o)) {
                    // The category name doubles as the caption, so the menu entry reads
                    // "Properties"; it appears only when the editor says it can edit this object.
                    registry.RegisterAction(PROPERTIES_CATEGORY, () => editor.EditProperties(o), PROPERTIES_CATEGORY);
                }
            });
        }
        #endregion

        #region Get menu items
        /// <summary>
        /// Same content as GetMenuItems, converted item by item into tool strip items for Windows
        /// Forms menus.
        /// </summary>
        public static List<ToolStripItem> GetLegacyMenuItems(object obj, ITabbedEditor editor, int locationX, int locationY) {
            return GetMenuItems(obj, editor, locationX, locationY).Select(item => item.CreateToolStripItem()).ToList();
        }

        public static List<MenuItemModel> GetMenuItems(object obj, ITabbedEditor editor, int locationX, int locationY) {
            System.Drawing.Point location = new System.Drawing.Point(locationX, locationY);
            List<MenuItemModel> result = new List<MenuItemModel>();

            // Order matters: the object's own items go first, so when it supplies any, the first
            // task category below is preceded by a separator.
            HandleHasContextMenu(obj, editor, location, result);
            HandleTasks(obj, editor, location, result);

            return result;
        }

        private static void HandleHasContextMenu(object obj, ITabbedEditor editor, System.Drawing.Point location, List<MenuItemModel> result) {
            IContextMenu contextMenuProvider = obj as IContextMenu;
            if (contextMenuProvider != null) {
                result.AddRange(contextMenuProvider.GetExtraContextMenuItems(editor, location.X, location.Y));
            }
        }

        private static void HandleTasks(object obj, ITabbedEditor editor, System.Drawing.Point location, List<MenuItemModel> result) {
            CollectMenuItems(GlobalTaskRegistry.Instance.GetCategories(editor, obj, location), result);
        }

        public static void CollectLegacyMenuItems(IEnumerable<TaskCategory> categories, List<ToolStripItem> result) {
            List<MenuItemModel> models = new List<MenuItemModel>();
            CollectMenuItems(categories, models);

            result.AddRange(models.Select(item => item.CreateToolStripItem()));
        }

        public static void CollectMenuItems(IEnumerable<TaskCategory> categories, List<MenuItemModel> result)
        {
            // Categories with no tasks are skipped entirely, so they add neither items nor a
            // separator. For two non-empty categories added to an empty list, the result is the
            // first category's tasks, one separator, then the second category's tasks, with no
            // separator at the start or end.
            foreach (TaskCategory category in categories.Where(c => c.Tasks.Any()))
            {
                result.EnsureSeparator();

                foreach (Zenranix.Modeler.Common.Tasks.Task task in category.Tasks)
                {
                    // A task that is none of the three kinds checked here adds no item.
                    if (task is DisabledTask disabledTask)
                    {
                        // Disabled tasks still appear, but greyed out, with the task's message as
                        // the tooltip.
                        result.Add(new MenuItemModel(task.Caption, task.Image, task.ShortcutKeys, false) {ToolTip = disabledTask.Message});
                    } else if (task is ActionTask actionTask) {
                        // Every action task becomes a toggle item; the toggle's bool argument is
                        // ignored and the action simply runs. Only a ToggleActionTask can show a
                        // check mark; other actions show none.
                        result.Add(new ToggleMenuItemModel(task.Caption, (bool _) => {actionTask.PerformAction();}, task.Image, task.ShortcutKeys, true, (actionTask as ToggleActionTask)?.CheckMark ?? false));
                    } else if (task is MenuTask menuTask) {
                        List<MenuItemModel> subMenu = new List<MenuItemModel>();
                        // Nested registries are collected with the same rules, so submenus get
                        // their own separators and skipped empty categories.
                        CollectMenuItems(menuTask.Registry.OrderedCategories, subMenu);

                        // The submenu is enabled only when at least one item was collected for it.
                        result.Add(new SubMenuItemModel(task.Caption, subMenu, task.Image, task.ShortcutKeys, subMenu.Any()));
                    }
                }
            }
        }

        /// <summary>
        /// Adds a separator only after existing items and never twice in a row, so a menu never
        /// starts with a separator or shows two in succession.
        /// </summary>
        public static void EnsureSeparator(this IList<ToolStripItem> menuItems) {
            if (menuItems.Count > 0 && !(menuItems[menuItems.Count - 1] is ToolStripSeparator))
                menuItems.Add(new ToolStripSeparator());
        }

        /// <summary>
        /// Same rule for menu models: an empty list, or one already ending in a separator, is left
        /// unchanged.
        /// </summary>
        public static void EnsureSeparator(this IList<MenuItemModel> menuItems) {
            if (!menuItems.Any() || menuItems.Last() is SeparatorMenuItemModel)
                return;
            menuItems.Add(new SeparatorMenuItemModel(""));
        }
        #endregion
    }
}
