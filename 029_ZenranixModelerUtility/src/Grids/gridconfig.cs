/*
 * Collects the setup for a Grid that shows TObj objects: display flags, an ordered list of
 * columns, toolbar items and typed events. Rows come from the getObjects delegate, which is called
 * anew on each GetObjects request. Each column Add method validates its arguments, appends a new
 * column and returns it for chaining. Toolbar Add methods wrap the caller's action with a grid
 * rebuild and, for some, a reselection, and attach an enable rule based on the current selection.
 * The constructor subscribes to the grid's untyped events and re-raises them with TObj lists,
 * while GridToolButton holds per-button settings and converts selections to TObj when the grid
 * asks for a tool strip item, enabled state or visibility.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility.Grids
{
    public sealed class GridConfig<TObj> : IGridConfig, IGridConfig<TObj>
    {
        #region Public properties

        public bool MultiSelect { get; set; }
        public bool FullRowSelect { get; set; }

        public bool RowHeadersVisible { get; set; }
        public bool EnableSort { get; set; }
        public bool EditOnEnter { get; set; }
        public bool ShowToolbar { get; set; }
        public bool ColumnHeadersVisible { get; set; }
        /// <summary>
        /// Gray always greys read-only columns; ReadWrite greys them only when at least one column
        /// has a setter; any other value never greys them.
        /// </summary>
        public ReadOnlyCellMarkMode ReadOnlyCellMarkMode { get; set; }
        public Image BackgroundImage { get; set; }

        #endregion

        #region Columns

        /// <summary>
        /// Each Add method appends to the same list, so the columns list keeps the order of the
        /// calls. The returned column is used for further chained settings.
        /// </summary>
        public TextBoxGridColumn<TObj> AddTextColumn(
            string caption,
            int width,
            Func<TObj, string> getter)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, "getter");
            TextBoxGridColumn<TObj> column = new TextBoxGridColumn<TObj>(this, caption, width, getter);
            columns.Add(column);
            return column;

        }

        /// <summary>
        /// Unlike getter, linkOpener is passed on without a null check here.
        /// </summary>
        public LinkGridColumn<TObj> AddLinkColumn(
            string caption,
            int width,
            Func<TObj, string> getter,
            Func<TObj, Action> linkOpener)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, "getter");
            LinkGridColumn<TObj> column = new LinkGridColumn<TObj>(this, caption, width, getter, linkOpener);
            columns.Add(column);
            return column;
        }

        /// <summary>
        /// Returns the base GridColumn type, so only the shared chained settings are available on
        /// the result.
        /// </summary>
        public GridColumn<TObj, long> AddNumberColumn(
            string caption,
            int width,
            Func<TObj, long> getter)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, "getter");
            NumberGridColumn<TObj> column = new NumberGridColumn<TObj>(this, caption, width, getter);
            columns.Add(column);
            return column;
        }

        public GridColumn<TObj, DateTime> AddDateColumn(
            string caption,
            int width,
            Func<TObj, DateTime> getter)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, "getter");
            DateTimeGridColumn<TObj> column = new DateTimeGridColumn<TObj>(this, caption, width, getter);
            columns.Add(column);
            return column;
        }

        public CheckBoxGridColumn<TObj> AddCheckBoxColumn(
            string caption,
            int width,
            Func<TObj, bool> getter)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, "getter");
            var column = new CheckBoxGridColumn<TObj>(this, caption, width, getter);
            columns.Add(column);
            return column;
        }

        public DropDownGridColumn<TObj, TCol> AddDropDownColumn<TCol>(
            string caption,
            int width,
            KeyValueList<TCol> allowedValues,
            Func<TObj, TCol> getter)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(allowedValues, "allowedValues");
            Validate.ArgumentNotNull(getter, "getter");
            var column = new DropDownGridColumn<TObj, TCol>(this, caption, width, allowedValues, getter);
            columns.Add(column);
            return column;
        }

        /// <summary>
        /// The allowed values are built from the enum type itself instead of being passed in.
        /// </summary>
        public DropDownGridColumn<TObj, TCol> AddDropDownEnumColumn<TCol>(
            string caption,
            int width,
            Func<TObj, TCol> getter) where TCol : Enum
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, "getter");
            var allowedValues = KeyValueList.FromEnum<TCol>();
            var column = new DropDownGridColumn<TObj, TCol>(this, caption, width, allowedValues, getter);
            columns.Add(column);
            return column;
        }

        /// <summary>
        /// The argument is named columnWidth here but gets the same positive-width check as the
        /// other Add methods.
        /// </summary>
        public ImageGridColumn<TObj> AddImageColumn(
            string caption,
            int columnWidth,
            Func<TObj, Image> getter)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(columnWidth > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, "getter");
            ImageGridColumn<TObj> column = new ImageGridColumn<TObj>(this, caption, columnWidth, getter);
            columns.Add(column);
            return column;
        }

        /// <summary>
        /// Only getButtonText is null-checked; clickAction goes to the column unchecked.
        /// </summary>
        public ButtonGridColumn<TObj> AddButtonColumn(
            string caption,
            int width,
            Func<TObj, string> getButtonText,
            Action<TObj> clickAction)
        {
            Validate.ArgumentNotNull(caption, "caption");
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getButtonText, "getButtonText");
            var column = new ButtonGridColumn<TObj>(this, caption, width, getButtonText, clickAction);
            columns.Add(column);
            return column;
        }

        #endregion

        #region Toolbar items

        /// <summary>
        /// Enabled only when exactly one object is selected. The action gets that object, then the
        /// grid is rebuilt so any change it made shows.
        /// </summary>
        public GridToolButton<TObj> AddToolCustomButton(
            string caption,
            Action<TObj> action,
            Image image = null)
        {
            Validate.StringArgument(caption, "caption");
            Validate.ArgumentNotNull(action, "action");
            return AddToolButton(
                caption,
                image,
                false,
                objs =>
                    {
                        // Uses the first element, matching the single-selection rule given as
                        // getEnabled below.
                        action(objs[0]);
                        grid.RebuildWithEvents();
                    },
                objs => Result.Conditional(objs.Count == 1, "please select a single object")
                );
        }

        /// <summary>
        /// Passes null as the enable rule, so IsEnabled reports success for any selection,
        /// including an empty one, and the action receives the whole list.
        /// </summary>
        public GridToolButton<TObj> AddToolCustomManyButton(
            string caption,
            Action<List<TObj>> action,
            Image image = null)
        {
            Validate.StringArgument(caption, "caption");
            Validate.ArgumentNotNull(action, "action");
            return AddToolButton(
                caption,
                image,
                false,
                objs =>
                    {
                        action(objs);
                        grid.RebuildWithEvents();
                    },
                null
                );
        }

        /// <summary>
        /// Rebuild runs before SelectObject and the focus call, so the new object is looked up
        /// after the grid has reloaded its objects. Ctrl+N is set after AddToolButton and so is not
        /// overwritten by its DefaultButton(false) call.
        /// </summary>
        public GridToolButton<TObj> AddToolNewButton(Func<TObj> createObject)
        {
            Validate.ArgumentNotNull(createObject, "createObject");
            return AddToolButton(
                "New",
                Icons.Page,
                false,
                objs =>
                    {
                        var newObj = createObject();
                        grid.RebuildWithEvents();
                        grid.SelectObject(newObj);
                        grid.SetFocusOnFirstEditableCell();
                    },
                null).ShortcutKey(Keys.N | Keys.Control, "Ctrl+N");
        }

        /// <summary>
        /// Works like the New button with a different caption and icon, and uses the same Ctrl+N
        /// shortcut.
        /// </summary>
        public GridToolButton<TObj> AddToolAddButton(Func<TObj> addObject)
        {
            Validate.ArgumentNotNull(addObject, "addObject");
            return AddToolButton(
                "Add",
                Icons.Add,
                false,
                objs =>
                    {
                        var newObj = addObject();
                        grid.RebuildWithEvents();
                        grid.SelectObject(newObj);
                        grid.SetFocusOnFirstEditableCell();
                    },
                null).ShortcutKey(Keys.N | Keys.Control, "Ctrl+N");
        }

        /// <summary>
        /// Selects every object the delegate returns after the rebuild, instead of a single one.
        /// </summary>
        public GridToolButton<TObj> AddToolAddManyButton(Func<IEnumerable<TObj>> addObjects)
        {
            Validate.ArgumentNotNull(addObjects, "addObjects");
            return AddToolButton(
                "Add",
                Icons.Add,
                false,
                objs =>
                    {
                        var newObjs = addObjects();
                        grid.RebuildWithEvents();
                        grid.SelectObjects(newObjs);
                        grid.SetFocusOnFirstEditableCell();
                    },
                null).ShortcutKey(Keys.N | Keys.Control, "Ctrl+N");
        }

        /// <summary>
        /// The only built-in button marked as default. DefaultButton(true) gives it the Enter
        /// shortcut, and a null image falls back to the edit icon.
        /// </summary>
        public GridToolButton<TObj> AddToolEditButton(Action<TObj> editObject,
            string caption = "Edit", Image image = null)
        {
            Validate.ArgumentNotNull(editObject, "editObject");
            if (image == null)
            {
                image = Icons.Edit;
            }
            return AddToolButton(
                caption,
                image,
                true,
                objs =>
                    {
                        editObject(objs[0]);
                        grid.RebuildWithEvents();
                    },
                objs => Result.Conditional(objs.Count == 1, "please select a single object")
                );
        }

        /// <summary>
        /// The row index is read before deletion, while the object is still in the grid. After the
        /// rebuild the same index is selected, so the selection lands on the row that moved into
        /// that position; e.g. deleting row 2 of 5 selects what was row 3.
        /// </summary>
        public GridToolButton<TObj> AddToolDeleteButton(Action<TObj> deleteObject)
        {
            Validate.ArgumentNotNull(deleteObject, "deleteObject");
            return AddToolButton(
                "Delete",
                Icons.Clear,
                false,
                objs =>
                    {
                        var index = grid.IndexOfObject(objs[0]);
                        deleteObject(objs[0]);
                        grid.RebuildWithEvents();
                        grid.SelectIndex(index);
                    },
                objs => Result.Conditional(objs.Count == 1, "please select a single object")
                ).ShortcutKey(Keys.Delete, "Del");
        }

        /// <summary>
        /// Needs at least one selected object. The index comes from the first object in the
        /// selection, and that position is reselected after the rebuild.
        /// </summary>
        public GridToolButton<TObj> AddToolDeleteManyButton(Action<List<TObj>> deleteObjects)
        {
            Validate.ArgumentNotNull(deleteObjects, "deleteObjects");
            return AddToolButton(
                "Delete",
                Icons.Clear,
                false,
                objs =>
                    {
                        var index = grid.IndexOfObject(objs[0]);
                        deleteObjects(objs);
                        grid.RebuildWithEvents();                        
						grid.SelectIndex(index);
                    },
                objs => Result.Conditional(objs.Count > 0, "please select one or more objects")
                ).ShortcutKey(Keys.Delete, "Del");
        }


        /// <summary>
        /// Unlike Delete, no index is remembered and nothing is reselected after the rebuild.
        /// </summary>
        public GridToolButton<TObj> AddToolRemoveButton(Action<TObj> removeObject)
        {
            Validate.ArgumentNotNull(removeObject, "removeObject");
            return AddToolButton(
                "Remove",
                Icons.Remove,
                false,
                objs =>
                {
                    removeObject(objs[0]);
                    grid.RebuildWithEvents();
                },
                objs => Result.Conditional(objs.Count == 1, "please select a single object")
                ).ShortcutKey(Keys.Delete, "Del");
        }

        public GridToolButton<TObj> AddToolRemoveManyButton(Action<List<TObj>> removeObjects)
        {
            Validate.ArgumentNotNull(removeObjects, "removeObjects");
            return AddToolButton(
                "Remove",
                Icons.Remove,
                false,
                objs =>
                {
                    removeObjects(objs);
                    grid.RebuildWithEvents();
                },
                objs => Result.Conditional(objs.Count > 0, "please select one or more objects")
                ).ShortcutKey(Keys.Delete, "Del");
        }

        /// <summary>
        /// Turns off EnableSort as soon as the button is added, so columns built afterwards are
        /// NotSortable and the manual order is not overridden by column sorting. The enable rule
        /// also asks the grid whether the single selected object can move up.
        /// </summary>
        public GridToolButton<TObj> AddToolMoveUpButton(Action<TObj> moveUp)
        {
            Validate.ArgumentNotNull(moveUp, "moveUp");
            EnableSort = false;
            return AddToolButton(
                "Move up",
                Icons.MoveUp,
                false,
                objs =>
                    {
                        moveUp(objs[0]);
                        grid.RebuildWithEvents();
                    },
                objs => Result.Conditional(objs.Count == 1 && grid.CanMoveUp(objs[0]), "please select a single object that can be moved up")
                ).ShortcutKey(Keys.Up | Keys.Control, "Ctrl+Up");
        }

        /// <summary>
        /// Mirrors Move up: sorting is turned off and the enable rule checks the grid's CanMoveDown
        /// for the single selected object.
        /// </summary>
        public GridToolButton<TObj> AddToolMoveDownButton(Action<TObj> moveDown)
        {
            Validate.ArgumentNotNull(moveDown, "moveDown");
            EnableSort = false;
            return AddToolButton(
                "Move down",
                Icons.MoveDown,
                false,
                objs =>
                {
                    moveDown(objs[0]);
                    grid.RebuildWithEvents();
                },
                objs => Result.Conditional(objs.Count == 1 && grid.CanMoveDown(objs[0]), "please select a single object that can be moved down")
                ).ShortcutKey(Keys.Down | Keys.Control, "Ctrl+Down");
        }

        /// <summary>
        /// Shared path for all built-in buttons. A null getEnabled means always enabled.
        /// DefaultButton also resets the shortcut (Enter or none), so callers chain ShortcutKey
        /// after this returns for their own key to survive.
        /// </summary>
        private GridToolButton<TObj> AddToolButton(string caption, Image image, bool isDefaultButton,
            Action<List<TObj>> action, Func<List<TObj>, Result> getEnabled)
        {
            var result = new GridToolButton<TObj>(caption, action);
            result.Image(image);
            result.Enabled(getEnabled);
            result.DefaultButton(isDefaultButton);
            toolbarItems.Add(result);
            return result;
        }

        public void AddToolSeparator()
        {
            toolbarItems.Add(new GridToolSeparator());
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets the defaults every new config starts with. The event handlers below check for
        /// subscribers only when the grid fires, so subscribing to this config's events after
        /// construction still works.
        /// </summary>
        internal GridConfig(Grid grid, Func<IEnumerable<TObj>> getObjects)
        {
            columns = new List<IGridColumn>();
            toolbarItems = new List<IGridToolbarItem>();

            this.grid = grid;
            this.getObjects = getObjects;

            AllowSelection = true;
            MultiSelect = false;
            FullRowSelect = true;
            RowHeadersVisible = false;
            ColumnHeadersVisible = true;
            EnableSort = true;
            EditOnEnter = true;
            ShowToolbar = true;
            ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.ReadWrite;

            // On every grid event the selected objects are cast to TObj and copied into a new
            // list, so subscribers get their own list.
            this.grid.SelectionChanged += delegate
                {
                    if (SelectionChanged != null)
                        SelectionChanged(this.grid.GetSelectedObjects().Cast<TObj>().ToList());
                };
            this.grid.RowsActivated += delegate
            {
                if (RowsActivated != null)
                    RowsActivated(this.grid.GetSelectedObjects().Cast<TObj>().ToList());
            };
            // The drag target arrives as object and is cast to TObj before re-raising, together
            // with the original DragEventArgs.
            this.grid.DragOverItem += (o, args) =>
            {
                if (DragOverItem != null)
                    DragOverItem((TObj)o, args);
            };
            this.grid.DragDropOnItem += (o, args) =>
            {
                if (DragDropOnItem != null)
                    DragDropOnItem((TObj)o, args);
            };
        }

        public event Action<TObj, List<ToolStripItem>> ContextMenuShowing;
        public event Action<List<TObj>> SelectionChanged;
        public event Action<List<TObj>> RowsActivated;
        public event Action<TObj, DragEventArgs> DragOverItem;
        public event Action<TObj, DragEventArgs> DragDropOnItem;

        #endregion

        #region Internals

        /// <summary>
        /// The grid gets read-only views of the columns and toolbar items, so adding them stays
        /// limited to this class's Add methods.
        /// </summary>
        ReadOnlyList<IGridColumn> IGridConfig.Columns { get { return EnumerableUtil.ReadOnly<IGridColumn>(columns); } }
        ReadOnlyList<IGridToolbarItem> IGridConfig.ToolbarItems { get { return EnumerableUtil.ReadOnly<IGridToolbarItem>(toolbarItems); } }
        /// <summary>
        /// Calls getObjects on every request; a null sequence becomes an empty list instead of an
        /// error.
        /// </summary>
        List<object> IGridConfig.GetObjects()
        {
            var result = new List<object>();
            var objects = getObjects();
            if (objects != null)
                result.AddRange(objects.Cast<object>());
            return result;
        }
        bool IGridConfig.UseGrayBackColorForReadOnlyCells
        {
            get
            {
                if (ReadOnlyCellMarkMode == ReadOnlyCellMarkMode.Gray)
                    return true;
                else if (ReadOnlyCellMarkMode == ReadOnlyCellMarkMode.ReadWrite)
                    return columns.Exists(c => c.HasSetter);
                else
                    return false;
            }
        }

        public bool AllowSelection { get; set; }

        void IGridConfig.RaiseContextMenuShowing(object obj, List<ToolStripItem> items)
        {
            if (ContextMenuShowing != null)
                ContextMenuShowing((TObj)obj, items);
        }

        /// <summary>
        /// Only one column and direction are kept; a later call replaces both.
        /// </summary>
        internal void Sort(IGridColumn column, bool ascending)
        {
            SortColumn = column;
            SortAscending = ascending;
        }

        internal IGridColumn SortColumn { get; set; }
        internal bool SortAscending { get; set; }
        #endregion

        #region Private

        private readonly Grid grid;
        private readonly List<IGridColumn> columns;
        private readonly List<IGridToolbarItem> toolbarItems;
        private readonly Func<IEnumerable<TObj>> getObjects;

        #endregion

        public Grid GetUnderlyingGrid()
        {
            return grid;
        }
    }

    /// <summary>
    /// Settings for one toolbar button, changed through chained calls. The grid reads them through
    /// IGridToolbarItem, and every selection it passes is converted to TObj before reaching the
    /// delegates.
    /// </summary>
    public class GridToolButton<TObj> : IGridToolbarItem
    {
        #region Public/private fields & Constructor

        string caption;
        readonly Action<List<TObj>> action;
        Image image;

        Func<List<TObj>, Result> getEnabled;
        Func<List<TObj>, bool> getVisible;

        /// <summary>
        /// Defaults: not a default button, no shortcut, and null enabled and visible rules, which
        /// count as always enabled and always visible.
        /// </summary>
        bool isDefaultButton = false;

        Keys shortcutKey = Keys.None;
        string shortcutKeyText = "";

        internal GridToolButton(string caption, Action<List<TObj>> action)
        {
            this.caption = caption;
            this.action = action;
        }
        #endregion

        #region Public/Private API's

        [PublicAPI]
        public GridToolButton<TObj> Caption(string value)
        {
            Validate.StringArgument(value, "value");
            caption = value;
            return this;
        }
        [PublicAPI]
        public GridToolButton<TObj> Image(Image img)
        {
            image = img;
            return this;
        }
        [PublicAPI]
        public GridToolButton<TObj> Enabled(Func<List<TObj>, Result> _getEnabled)
        {
            getEnabled = _getEnabled;
            return this;
        }
        [PublicAPI]
        public GridToolButton<TObj> Enabled(bool enabled)
        {
            // Wraps the fixed flag in a rule that ignores the selection and uses an empty message
            // when disabled.
            return Enabled(_ => Result.Conditional(enabled, ""));
        }
        [PublicAPI]
        public GridToolButton<TObj> Visible(Func<List<TObj>, bool> _getVisible)
        {
            getVisible = _getVisible;
            return this;
        }
        [PublicAPI]
        public GridToolButton<TObj> Visible(bool visible)
        {
            return Visible(_ => visible);
        }
        [PublicAPI]
        public GridToolButton<TObj> DefaultButton(bool _isDefaultButton = true)
        {
            isDefaultButton = _isDefaultButton;
            // Marking a button as default sets Enter as its shortcut, and clearing it removes any
            // shortcut, so calling this after ShortcutKey discards the custom key.
            shortcutKey = _isDefaultButton ? Keys.Enter : Keys.None;
            shortcutKeyText = _isDefaultButton ? "Enter" : "";
            return this;
        }
        [PublicAPI]
        public GridToolButton<TObj> ShortcutKey(Keys _shortcutKey, string _shortcutKeyText)
        {
            shortcutKey = _shortcutKey;
            shortcutKeyText = _shortcutKeyText;
            return this;
        }


        #endregion

        #region Internals

        ToolStripItem IGridToolbarItem.CreateToolStripItem(Grid grid)
        {
            // The selection is read when the button is clicked, not when the item is created, and
            // converted to List<TObj> for the action.
            return new ToolStripButton(caption, image,
                (s, a) => action(grid.GetSelectedObjects().ConvertAll(o => (TObj)o)));
        }

        Result IGridToolbarItem.IsEnabled(List<object> selectedObjects)
        {
            // Without a rule the button is enabled for any selection.
            if (getEnabled != null)
                return getEnabled(selectedObjects.ConvertAll(o => (TObj)o));
            else
                return Result.Success();
        }

        bool IGridToolbarItem.IsVisible(List<object> selectedObjects)
        {
            // Without a rule the button is always visible.
            if (getVisible != null)
                return getVisible(selectedObjects.ConvertAll(o => (TObj)o));
            else
                return true;
        }

        string IGridToolbarItem.Caption { get { return caption; } }
        bool IGridToolbarItem.IsDefaultButton { get { return isDefaultButton; } }
        Keys IGridToolbarItem.ShortcutKey { get { return shortcutKey; } }
        string IGridToolbarItem.ShortcutKeyText { get { return shortcutKeyText; } }
        #endregion
    }
}
