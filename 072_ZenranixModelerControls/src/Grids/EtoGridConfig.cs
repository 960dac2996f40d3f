/*
 * Collects the setup of a generic data grid (display flags, row height, an ordered list of typed
 * columns and an ordered list of toolbar items) and turns the grid's own events into typed events
 * for callers. The constructor sets defaults and subscribes to four grid events, and Dispose
 * removes those same four handlers. Each Add…Column method validates its arguments, builds a
 * column bound to this config and appends it, so columns appear in call order. Each toolbar helper
 * wraps a caller callback in a button action that runs the callback, refreshes the grid and then
 * restores a selection, usually inside one batch operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Controls.Grids.ToolBarItems;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.Grids
{
    /// <summary>
    /// Holds the grid it configures for its whole life and keeps handlers attached to that grid
    /// until Dispose is called, so each instance should be disposed when its grid is discarded.
    /// </summary>
    public sealed class EtoGridConfig<TObj> : IEtoGridConfig<TObj>, IDisposable where TObj : class
    {
        private readonly Grid<TObj> grid;
        private readonly List<IEtoGridColumn> columns;
        private readonly List<IEtoGridToolBarItem<TObj>> toolbarItems;
        /// <summary>
        /// Default used until RowHeight is set; the setter never lets it drop to zero or below.
        /// </summary>
        private int rowHeight = 28;

        /// <summary>
        /// Raised only by the custom-action and edit buttons after their callback and refresh; add,
        /// delete, remove, move, check and export buttons do not raise it.
        /// </summary>
        public event EventHandler ToolBarButtonClicked;
        public event Action<TObj, List<ToolItem>> ContextMenuShowing;
        /// <summary>
        /// Handlers receive a fresh list built from the grid's current selection, not the items
        /// carried by the grid's own event.
        /// </summary>
        public event Action<List<TObj>> SelectionChanged;
        public event Action<List<TObj>> RowsActivated;
        public event Action<TObj, DragEventArgs> DragOverItem;
        public event Action<TObj, DragEventArgs> DragDropOnItem;

        /// <summary>
        /// Internal so that only code in this assembly can create a config for a grid; the caller
        /// supplies the grid and this instance wraps it.
        /// </summary>
        internal EtoGridConfig(Grid<TObj> grid)
        {
            this.grid = grid;
            this.columns = new List<IEtoGridColumn>();
            this.toolbarItems = new List<IEtoGridToolBarItem<TObj>>();

            // Set defaults
            MultiSelect = false;
            FullRowSelect = true;
            AutoSelectFirstRow = true;
            RowHeadersVisible = false;
            ColumnHeadersVisible = true;
            EnableSort = true;
            EditOnEnter = true;
            ShowToolbar = true;
            ShowGridLines = true;
            ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.Conditional;

            // These four subscriptions are undone in Dispose; adding another one here needs a
            // matching removal there.
            grid.DragOverItem += OnDragOverItem;
            grid.DragDropOnItem += OnDragDropOnItem;
            grid.ActivateRow += OnActivateRow;
            grid.SelectionChanged += OnSelectionChanged;
        }

        public bool MultiSelect
        {
            get;
            set;
        }

        public bool FullRowSelect
        {
            get;
            set;
        }

        public bool AutoSelectFirstRow
        {
            get;
            set;
        }

        public bool RowHeadersVisible
        {
            get;
            set;
        }

        public bool EnableSort
        {
            get;
            set;
        }

        public bool EditOnEnter
        {
            get;
            set;
        }

        public bool ColumnHeadersVisible
        {
            get;
            set;
        }

        public bool ShowGridLines
        {
            get;
            set;
        }

        public int RowHeight
        {
            get
            {
                return rowHeight;
            }
            set
            {
                // A value of zero or less is rejected before the field is written, so a call such
                // as RowHeight = 0 leaves the previous height (28 by default) in place.
                Validate.Argument(value > 0, "RowHeight", "The row height must be larger than zero.");
                rowHeight = value;
            }
        }

        public bool ShowToolbar
        {
            get;
            set;
        }

        public ReadOnlyCellMarkMode ReadOnlyCellMarkMode
        {
            get;
            set;
        }

        public Image BackgroundImage
        {
            get;
            set;
        }

        /// <summary>
        /// No check is made here on the count; callers choose how many leading columns stay fixed.
        /// </summary>
        public int FrozenColumnCount
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the text of the first search box in the toolbar list, trimmed, so "  foo " gives
        /// "foo"; with no search box added the result is an empty string, and any later search
        /// boxes are ignored.
        /// </summary>
        public string? SearchText => toolbarItems.OfType<EtoGridToolSearchBox<TObj>>().FirstOrDefault()?.SearchText.Trim() ?? "";

        public TextBoxEtoGridColumn<TObj> AddTextColumn(
            LocalizableString caption,
            int width,
            Func<TObj, string?> getter)
        {
            // Caption, positive width and a getter are required for every column type; see
            // ValidateColumnArguments.
            ValidateColumnArguments(caption, width, getter);

            // The column receives this config as its owner, and adding it to the list makes its
            // position follow the order of the Add calls.
            TextBoxEtoGridColumn<TObj> column = new(this, caption, width, getter);
            columns.Add(column);

            return column;
        }

        public CustomDataGridColumn<TObj, T> AddCustomColumn<T>(
            LocalizableString caption,
            int width,
            Func<TObj, T> getter,
            CustomCell customCell)
        {
            ValidateColumnArguments(caption, width, getter);
            // The custom cell is checked in addition to the shared checks because the column
            // cannot render without it.
            Validate.ArgumentNotNull(customCell, nameof(customCell));
            var column = new CustomDataGridColumn<TObj, T>(this, caption, width, getter, customCell);
            columns.Add(column);

            return column;
        }
        public EtoGridColumn<TObj, long> AddNumberColumn(
            LocalizableString caption,
            int width,
            Func<TObj, long> getter)
        {
            ValidateColumnArguments(caption, width, getter);

            var column = new NumberEtoGridColumn<TObj>(this, caption, width, getter);
            columns.Add(column);

            return column;
        }

        public LinkEtoGridColumn<TObj> AddLinkColumn(
            LocalizableString caption,
            int width,
            Func<TObj, string?> getter,
            Func<TObj, Action?> linkOpener)
        {
            ValidateColumnArguments(caption, width, getter);
            // The opener returns an Action per row; the column decides what to do when that Action
            // is null.
            Validate.ArgumentNotNull(linkOpener, nameof(linkOpener));

            var column = new LinkEtoGridColumn<TObj>(this, caption, width, getter, linkOpener);
            columns.Add(column);

            return column;
        }

        public ImageEtoGridColumn<TObj> AddImageColumn(
            LocalizableString caption,
            int width,
            Func<TObj, Image?> getter,
            Size maxImageSize)
        {
            ValidateColumnArguments(caption, width, getter);

            // The null last argument means no click action, unlike the icon column overloads.
            var column = new ImageEtoGridColumn<TObj>(this, caption, width, getter, maxImageSize, null);
            columns.Add(column);

            return column;
        }

        /// <summary>
        /// The three-argument form that the status, debugger and error list grids call: images are limited to the
        /// small icon size, as in icon columns.
        /// </summary>
        public ImageEtoGridColumn<TObj> AddImageColumn(LocalizableString caption, int width, Func<TObj, Image?> getter) =>
            AddImageColumn(caption, width, getter, IconSize.Small.ToSize());

        /// <summary>
        /// Adds an image column with fixed width that does not allow resizing. This column is typically used for status/icon columns.
        /// </summary>
        public ImageEtoGridColumn<TObj> AddIconColumn(
            Func<TObj, Image?> getter,
            Func<TObj, Action>? getClickAction = null)
        {
            // Only the getter is checked here; caption and width are supplied below and checked by
            // the overload it calls.
            Validate.ArgumentNotNull(getter, nameof(getter));

            Size size = IconSize.Small.ToSize();

            // Width is the small icon width plus 8, so a 16-pixel icon would give a 24-pixel
            // column.
            int width = size.Width + 8;

            return AddIconColumn("", width, getter, getClickAction);
        }

        /// <summary>
        /// Adds an image column with fixed width that does not allow resizing. This column is typically used for status/icon columns.
        /// </summary>
        public ImageEtoGridColumn<TObj> AddIconColumn(
            LocalizableString caption,
            int width,
            Func<TObj, Image?> getter,
            Func<TObj, Action>? getClickAction = null)
        {
            ValidateColumnArguments(caption, width, getter);

            // The maximum image size is always the small icon size, whatever width the caller
            // passes.
            Size size = IconSize.Small.ToSize();

            var column = new ImageEtoGridColumn<TObj>(this, caption, width, getter, size, getClickAction);
            // Fixing the width stops the user from resizing the icon column.
            column.FixedWidth(true);
            columns.Add(column);

            return column;
        }

        public ButtonEtoGridColumn<TObj> AddButtonColumn(
            LocalizableString caption,
            int width,
            Func<TObj, LocalizableString>? getButtonText,
            Action<TObj> clickAction)
        {
            // The shared check also tests the text function, even though its parameter type allows
            // null.
            ValidateColumnArguments(caption, width, getButtonText);
            Validate.ArgumentNotNull(clickAction, nameof(clickAction));

            var column = new ButtonEtoGridColumn<TObj>(this, caption, width, getButtonText, clickAction);
            columns.Add(column);

            return column;
        }

        public TextAndIconButtonEtoGridColumn<TObj> AddTextAndIconButtonColumn(
            LocalizableString caption,
            int width,
            Func<TObj, LocalizableString>? getLabelText,
            Func<TObj, Image> getButtonImage,
            Action<TObj> clickAction)
        {
            ValidateColumnArguments(caption, width, getLabelText);
            // Both the image function and the click action are checked here, beyond the shared
            // checks.
            Validate.ArgumentNotNull(getButtonImage, nameof(getButtonImage));
            Validate.ArgumentNotNull(clickAction, nameof(clickAction));

            var column = new TextAndIconButtonEtoGridColumn<TObj>(this, caption, width,
                getLabelText, getButtonImage, clickAction);
            columns.Add(column);

            return column;
        }

        public DateTimeEtoGridColumn<TObj> AddDateColumn(
            LocalizableString caption,
            int width,
            Func<TObj, DateTime?> getter,
            LocalizableString? textWhenInvalid = null)
        {
            ValidateColumnArguments(caption, width, getter);
            // When no text is given for invalid dates, a dash is used, wrapped as a string not
            // meant for translation.
            var column = new DateTimeEtoGridColumn<TObj>(this, caption, width,
                getter, textWhenInvalid ?? Localizations.NotI18n("-"));
            columns.Add(column);

            return column;
        }

        public CheckBoxEtoGridColumn<TObj> AddCheckBoxColumn(
            LocalizableString caption,
            int width,
            Func<TObj, bool> getter)
        {
            ValidateColumnArguments(caption, width, getter);

            var column = new CheckBoxEtoGridColumn<TObj>(this, caption, width, getter);
            columns.Add(column);

            return column;
        }

        public DropDownEtoGridColumn<TObj, TCol> AddDropDownColumn<TCol>(
            LocalizableString caption,
            int width,
            KeyValueList<TCol> allowedValues,
            Func<TObj, TCol> getter,
            Func<TCol, TCol, bool> comparer = null)
        {
            ValidateColumnArguments(caption, width, getter);
            // The fixed list of allowed values is checked as a list argument, while the overload
            // below checks only that its per-row function is present.
            Validate.ListArgument(allowedValues, nameof(allowedValues));

            var column = new DropDownEtoGridColumn<TObj, TCol>(this, caption, width,
                allowedValues, getter, comparer);
            columns.Add(column);

            return column;
        }

        public DropDownEtoGridColumn<TObj, TCol> AddDropDownColumn<TCol>(
            LocalizableString caption,
            int width,
            Func<TObj, KeyValueList<TCol>> getAllowedValues,
            Func<TObj, TCol> getter,
            Func<TCol, TCol, bool> comparer = null)
        {
            ValidateColumnArguments(caption, width, getter);
            Validate.ArgumentNotNull(getAllowedValues, nameof(getAllowedValues));

            // Same column type as above, but the allowed values are computed for each row by
            // calling getAllowedValues with that row.
            var column = new DropDownEtoGridColumn<TObj, TCol>(this, caption, width,
                getAllowedValues, getter, comparer);
            columns.Add(column);

            return column;
        }

        public DropDownEtoGridColumn<TObj, TCol> AddDropDownEnumColumn<TCol>(
            LocalizableString caption,
            int width,
            Func<TObj, TCol> getter,
            Func<TCol, bool>? predicate = null) where TCol : Enum
        {
            ValidateColumnArguments(caption, width, getter);
            // Without a predicate every value of the enum is offered; with one, only the values
            // for which it returns true.
            KeyValueList<TCol> allowedValues = predicate == null ? KeyValueList.FromEnum<TCol>() : KeyValueList.FromEnum(predicate);

            // Delegates to the fixed-list overload, which runs the shared argument checks a second
            // time.
            return AddDropDownColumn(caption, width, allowedValues, getter);
        }

        /// <summary>
        /// Shared precondition for all column kinds: caption present, width greater than zero,
        /// getter not null.
        /// </summary>
        private static void ValidateColumnArguments<TCol>(
            LocalizableString caption,
            int width,
            Func<TObj, TCol> getter)
        {
            ValidateMore.LocalizableStringArgumentNotNull(caption, nameof(caption));
            Validate.Argument(width > 0, "width should be greater than zero");
            Validate.ArgumentNotNull(getter, nameof(getter));
        }

        public EtoGridToolButton<TObj> AddToolCheckAllButton(Action<TObj?> checkItem)
        {
            Validate.ArgumentNotNull(checkItem, nameof(checkItem));

            // Applies the callback to each visible row, meaning rows left after search or filter,
            // regardless of selection, then redraws the rows so check boxes show the new state.
            return AddToolButton("Check All", EtoIcons.CheckAll, _ =>
            {
                grid.VisibleItems.ForEach(checkItem);
                grid.RefreshItems();
            });
        }

        public EtoGridToolButton<TObj> AddToolUncheckAllButton(Action<TObj?> uncheckItem)
        {
            Validate.ArgumentNotNull(uncheckItem, nameof(uncheckItem));

            return AddToolButton("Uncheck All", EtoIcons.UncheckAll, _ =>
            {
                grid.VisibleItems.ForEach(uncheckItem);
                grid.RefreshItems();
            });
        }

        public EtoGridToolButton<TObj> AddToolCustomButton(
            LocalizableString caption,
            Action<TObj> action,
            Image? image = null)
        {
            Validate.StringArgument(caption, nameof(caption));
            Validate.ArgumentNotNull(action, nameof(action));

            // Wraps the single-item action in the many-item form: only the first selected item is
            // passed, and with nothing selected the action is skipped; the button has no enabled
            // rule.
            return AddToolCustomManyButton(caption, objects =>
            {
                if (objects.Count > 0)
                {
                    action(objects[0]);
                }
            }, image);
        }

        public EtoGridToolButton<TObj> AddToolCustomManyButton(
            LocalizableString caption,
            Action<IList<TObj>> action,
            Image? image = null)
        {
            Validate.StringArgument(caption, nameof(caption));
            Validate.ArgumentNotNull(action, nameof(action));

            // After the caller's action the whole grid is refreshed and ToolBarButtonClicked is
            // raised, in that order.
            return AddToolButton(caption, image, selectedItems =>
            {
                action(selectedItems);
                grid.Refresh();
                RaiseToolBarButtonClicked();
            });
        }

        public EtoGridToolButton<TObj> AddToolNewButton(Func<TObj> createObject)
        {
            Validate.ArgumentNotNull(createObject, nameof(createObject));

            // Labelled "New" with a page icon, whereas AddToolAddButton uses "Add"; both go
            // through the same base and share the Ctrl+N shortcut.
            return AddToolAddManyButtonBase("New", EtoIcons.Page, () => new[] { createObject() });
        }

        public EtoGridToolButton<TObj> AddToolAddButton(Func<TObj> addObject)
        {
            Validate.ArgumentNotNull(addObject, nameof(addObject));

            // A single created object is wrapped in a one-element array so the many-item path can
            // be reused.
            return AddToolAddManyButton(() => new[] { addObject() });
        }

        public EtoGridToolButton<TObj> AddToolAddManyButton(
            Func<IEnumerable<TObj>> addObjects)
        {
            Validate.ArgumentNotNull(addObjects, nameof(addObjects));

            return AddToolAddManyButtonBase("Add", EtoIcons.Add, addObjects);
        }

        private EtoGridToolButton<TObj> AddToolAddManyButtonBase(
            LocalizableString label, Image? image,
            Func<IEnumerable<TObj>> addObjects)
        {
            return AddToolButton(label, image, _ =>
            {
                // Refresh runs before selection so the new rows exist in the grid when SelectItems
                // looks for them; focus then moves to the first editable cell so the user can
                // start typing.
                grid.WithinBatchOperation(() =>
                {
                    IEnumerable<TObj> objects = addObjects();
                    grid.Refresh();
                    grid.SelectItems(objects);
                    grid.SetFocusOnFirstEditableCell();
                });
            }).ShortcutKey(Keys.Control | Keys.N, "Ctrl+N");
        }

        public EtoGridToolButton<TObj> AddToolEditButton(
            Action<TObj> editObject,
            LocalizableString? caption = null,
            Image? image = null)
        {
            Validate.ArgumentNotNull(editObject, nameof(editObject));

            // Caption and image fall back to "Edit" and the edit icon only when the caller passes
            // null.
            caption ??= "Edit";
            image ??= EtoIcons.Edit;

            return AddToolButton(caption.Value, image, selectedItems =>
            {
                // Single() relies on the enabled rule below, which allows the button only when
                // exactly one item is selected.
                editObject(selectedItems.Single());
                grid.Refresh();
                RaiseToolBarButtonClicked();
            }, IsEnabled).ShortcutKey(Keys.Enter, "Enter");

            // Same rule as CheckSingleSelection, written as a local function for this button.
            Result IsEnabled(IList<TObj> selectedItems)
            {
                return Result.Conditional(selectedItems.Count == 1,
                    "please select a single object");
            }
        }
        public EtoGridToolButton<TObj> AddToolDeleteButton(Action<TObj> deleteObject)
        {
            Validate.ArgumentNotNull(deleteObject, nameof(deleteObject));

            // The single-item delete receives only the first selected item and is enabled only for
            // exactly one selection.
            return AddToolDeleteManyButtonBase("Delete", EtoIcons.Clear,
                objects => deleteObject(objects[0]), CheckSingleSelection);
        }

        public EtoGridToolButton<TObj> AddToolDeleteManyButton(Action<IList<TObj>> deleteObjects)
        {
            Validate.ArgumentNotNull(deleteObjects, nameof(deleteObjects));

            // The many-item delete receives the whole selection and is enabled whenever at least
            // one item is selected.
            return AddToolDeleteManyButtonBase("Delete", EtoIcons.Clear,
                deleteObjects, CheckAnySelection);
        }

        public EtoGridToolButton<TObj> AddToolRemoveButton(Action<TObj> removeObject)
        {
            Validate.ArgumentNotNull(removeObject, nameof(removeObject));

            // Same behaviour as delete, with a "Remove" label and remove icon; both share the Del
            // shortcut.
            return AddToolDeleteManyButtonBase("Remove", EtoIcons.Remove,
                objects => removeObject(objects[0]), CheckSingleSelection);
        }

        public EtoGridToolButton<TObj> AddToolRemoveManyButton(Action<IList<TObj>> removeObjects)
        {
            Validate.ArgumentNotNull(removeObjects, nameof(removeObjects));

            return AddToolDeleteManyButtonBase("Remove", EtoIcons.Remove,
                removeObjects, CheckAnySelection);
        }

        /// <summary>
        /// Used as an enabled rule: returns a failing result with the message unless exactly one
        /// item is selected.
        /// </summary>
        private static Result CheckSingleSelection(IList<TObj> selectedItems)
        {
            return Result.Conditional(selectedItems.Count == 1,
                "please select a single object");
        }

        /// <summary>
        /// Used as an enabled rule: returns a failing result unless the selection has at least one
        /// item.
        /// </summary>
        private static Result CheckAnySelection(IList<TObj> selectedItems)
        {
            return Result.Conditional(selectedItems.Count > 0,
                "please select one or more object");
        }

        private EtoGridToolButton<TObj> AddToolDeleteManyButtonBase(
            LocalizableString label, Image icon, Action<IList<TObj>> deleteObjects,
            Func<IList<TObj>, Result>? getEnabled = null)
        {
            return AddToolButton(label, icon, selectedItems =>
            {
                grid.WithinBatchOperation(() =>
                {
                    // The index must be read before deletion, because the object is no longer
                    // found in the grid afterwards.
                    int index = grid.IndexOfObject(selectedItems[0]);
                    deleteObjects(selectedItems);
                    grid.Refresh();
                    // Keeps the selection at the same position, or on the last row when that
                    // position is past the end: with 5 rows, deleting index 2 selects index 2 (the
                    // next row), deleting index 4 leaves 4 rows and selects index 3; deleting
                    // every row passes -1.
                    grid.SelectIndex(index < grid.RowCount ? index : grid.RowCount - 1);
                });
            }, getEnabled).ShortcutKey(Keys.Delete, "Del");
        }

        public EtoGridToolButton<TObj> AddToolMoveUpButton(Action<TObj> moveUp)
        {
            Validate.ArgumentNotNull(moveUp, nameof(moveUp));
            // Turning sorting off keeps the displayed order equal to the order the move callback
            // maintains; setting EnableSort to true after this call would turn it back on.
            EnableSort = false;

            return AddToolButton("Move Up", EtoIcons.MoveUp, selection =>
            {
                grid.WithinBatchOperation(() =>
                {
                    // Only the first selected item is moved; the enabled rule below allows the
                    // button only for one selected item that the grid reports can move up.
                    moveUp(selection[0]);
                    grid.Refresh();
                    // The moved item is selected again after the refresh so repeated Ctrl+Up
                    // presses keep moving the same item.
                    grid.SelectItem(selection[0]);
                });
            }, selection => Result.Conditional(
                selection.Count == 1 && grid.CanMoveUp(selection[0]),
                "please select a single object that can be moved up")).ShortcutKey(Keys.Control | Keys.Up, "Ctrl+Up");
        }

        public EtoGridToolButton<TObj> AddToolMoveDownButton(Action<TObj> moveDown)
        {
            Validate.ArgumentNotNull(moveDown, nameof(moveDown));
            // As with Move Up, sorting is switched off when this button is added.
            EnableSort = false;

            return AddToolButton("Move Down", EtoIcons.MoveDown, selection =>
            {
                grid.WithinBatchOperation(() =>
                {
                    // The enabled rule below limits this to a single selected item that the grid
                    // reports can move down.
                    moveDown(selection[0]);
                    grid.Refresh();
                    grid.SelectItem(selection[0]);
                });
            }, selection => Result.Conditional(
                selection.Count == 1 && grid.CanMoveDown(selection[0]),
                "please select a single object that can be moved down")).ShortcutKey(Keys.Control | Keys.Down, "Ctrl+Down");
        }

        public EtoGridToolSearchBox<TObj> AddToolSearchBox(
            ThrottlingTimeout throttlingTimeout = ThrottlingTimeout.Default,
            string? initialSearchText = null)
        {
            // The search box is appended to the toolbar list; SearchText reads it back from there.
            var searchBox = new EtoGridToolSearchBox<TObj>(throttlingTimeout, initialSearchText);

            toolbarItems.Add(searchBox);

            return searchBox;
        }

        public EtoGridToolFilter<TObj> AddToolFilter(params GridFilter<TObj>[] filters)
        {
            // All given filters go into one filter item, which is added to the toolbar list in
            // call order.
            var filterButton = new EtoGridToolFilter<TObj>(filters);

            toolbarItems.Add(filterButton);

            return filterButton;
        }

        public EtoGridToolButton<TObj> AddToolExportCsvButton(Func<TObj, object> mapping, string initialFileName)
        {
            // Exports the visible rows, not the selection, mapping each row through the given
            // function; the exporter service is looked up only when the button is clicked.
            return AddToolButton("Export", EtoIcons.ExportCSV, async _ =>
            {
                await ServiceLocator.ObsoleteResolve<IGridCsvExporter>().ExportCsvAsync(grid.VisibleItems, initialFileName, mapping).ConfigureAwait(false);
            });
        }

        private EtoGridToolButton<TObj> AddToolButton(
            LocalizableString label, Image? icon,
            Action<IList<TObj>> action,
            Func<IList<TObj>, Result>? getEnabled = null)
        {
            // Both image and enabled rule may be null; the button is configured with whatever is
            // passed and appended, so toolbar order follows call order.
            var button = new EtoGridToolButton<TObj>(label, action).Image(icon).Enabled(getEnabled);

            toolbarItems.Add(button);

            return button;
        }

        private void RaiseToolBarButtonClicked()
        {
            ToolBarButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        public void AddToolSeparator()
        {
            toolbarItems.Add(new EtoGridToolSeparator<TObj>());
        }

        public Grid<TObj> GetUnderlyingGrid()
        {
            return grid;
        }
        
        /// <summary>
        /// Callers get read-only views of the toolbar items and columns; adding goes only through
        /// this class's Add methods.
        /// </summary>
        public ReadOnlyList<IEtoGridToolBarItem<TObj>> ToolbarItems => Zenranix.Modeler.Utility.EnumerableUtil.ReadOnly(toolbarItems);
        public ReadOnlyList<IEtoGridColumn> Columns => Zenranix.Modeler.Utility.EnumerableUtil.ReadOnly(columns);

        private void RaiseContextMenuShowing(object obj, List<ToolItem> items)
        {
            // Casts the object to the row type before passing it on with the menu item list.
            ContextMenuShowing?.Invoke((TObj)obj, items);
        }

        private void OnSelectionChanged(object sender, IEnumerable<TObj> e)
        {
            // The event argument is ignored; the current selection is read from the grid and
            // copied to a new list.
            SelectionChanged?.Invoke(grid.GetSelectedItems().ToList());
        }

        private void OnActivateRow(object sender, TObj e)
        {
            // Passes the whole current selection, not only the activated row given in the event
            // argument.
            RowsActivated?.Invoke(grid.GetSelectedItems().ToList());
        }

        private void OnDragDropOnItem(object sender, DragEventArgs args)
        {
            // The sender here is the row object the drop landed on, so it is cast to the row type
            // rather than treated as the grid.
            DragDropOnItem?.Invoke((TObj)sender, args);
        }

        private void OnDragOverItem(object sender, DragEventArgs args)
        {
            // As with drop, the sender is the row under the pointer and is cast to the row type.
            DragOverItem?.Invoke((TObj)sender, args);
        }

        /// <summary>
        /// Set only by Sort; null until Sort has been called.
        /// </summary>
        internal IEtoGridColumn? InitialSortColumn { get; private set; }
        internal EtoSortDirection InitialSortDirection { get; private set; }

        /// <summary>
        /// Only records the column and direction; no rows are reordered here.
        /// </summary>
        internal void Sort(IEtoGridColumn column, bool ascending)
        {
            InitialSortColumn = column;
            InitialSortDirection = ascending ? EtoSortDirection.Ascending : EtoSortDirection.Descending;
        }

        /// <summary>
        /// Removes exactly the four handlers added in the constructor; the column and toolbar lists
        /// are left as they are.
        /// </summary>
        public void Dispose()
        {
            grid.DragOverItem -= OnDragOverItem;
            grid.DragDropOnItem -= OnDragDropOnItem;
            grid.ActivateRow -= OnActivateRow;
            grid.SelectionChanged -= OnSelectionChanged;
        }
    }
}
