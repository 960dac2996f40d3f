/*
 * Configures a typed grid of row objects: display flags, column factories, toolbar items, and
 * events for selection, activation, context menus and drag and drop. Each Add...Column method
 * takes a caption, a width and a getter that maps a row object to the cell value, and returns the
 * typed column. Each AddTool... method returns the created toolbar item. Single-object variants
 * take an Action<TObj>, while the Many variants take an IList<TObj>. ToolbarItems exposes the
 * items read-only, and GetUnderlyingGrid returns the Eto grid itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids.Cells;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Controls.Grids.ToolBarItems;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CsvExport;

namespace Zenranix.Modeler.Controls.Grids
{
    /// <summary>
    /// TObj is constrained to reference types, matching the constraint on
    /// IEtoGridToolBarItem&lt;TObj&gt;.
    /// </summary>
    public interface IEtoGridConfig<TObj> where TObj : class
    {
        /// <summary>
        /// The handler gets the row object and a mutable List&lt;ToolItem&gt;, so it can add or
        /// remove entries.
        /// </summary>
        event Action<TObj, List<ToolItem>> ContextMenuShowing;
        /// <summary>
        /// SelectionChanged and RowsActivated pass a list of row objects, so handlers see every
        /// affected row when MultiSelect is on.
        /// </summary>
        event Action<List<TObj>> SelectionChanged;
        event Action<List<TObj>> RowsActivated;
        /// <summary>
        /// Both drag events pass the target row object together with Eto's DragEventArgs.
        /// </summary>
        event Action<TObj, DragEventArgs> DragOverItem;
        event Action<TObj, DragEventArgs> DragDropOnItem;

        bool MultiSelect { get; set; }
        bool FullRowSelect { get; set; }
        bool AutoSelectFirstRow { get; set; }
        bool RowHeadersVisible { get; set; }
        bool ColumnHeadersVisible { get; set; }
        bool EnableSort { get; set; }
        bool EditOnEnter { get; set; }
        bool ShowGridLines { get; set; }
        int RowHeight { get; set; }
        bool ShowToolbar { get; set; }
        ReadOnlyCellMarkMode ReadOnlyCellMarkMode { get; set; }
        Image BackgroundImage { get; set; }
        int FrozenColumnCount { get; set; }

        TextBoxEtoGridColumn<TObj> AddTextColumn(LocalizableString caption, int width, Func<TObj, string> getter);

        /// <summary>
        /// Unlike the other column factories, takes a CustomCell, and the getter returns a value of
        /// the generic type T instead of a fixed type.
        /// </summary>
        CustomDataGridColumn<TObj, T> AddCustomColumn<T>(LocalizableString caption, int width,
            Func<TObj, T> getter, CustomCell customCell);

        /// <summary>
        /// The getter returns long, so int properties widen implicitly when returned from the
        /// lambda.
        /// </summary>
        EtoGridColumn<TObj, long> AddNumberColumn(LocalizableString caption, int width, Func<TObj, long> getter);

        /// <summary>
        /// linkOpener returns an Action for each row object rather than running anything itself.
        /// </summary>
        LinkEtoGridColumn<TObj> AddLinkColumn(LocalizableString caption, int width, Func<TObj, string> getter,
            Func<TObj, Action> linkOpener);

        /// <summary>
        /// The getter returns a nullable DateTime, and textWhenInvalid is optional and null by
        /// default.
        /// </summary>
        DateTimeEtoGridColumn<TObj> AddDateColumn(
            LocalizableString caption,
            int width,
            Func<TObj, DateTime?> getter,
            LocalizableString? textWhenInvalid = null);

        CheckBoxEtoGridColumn<TObj> AddCheckBoxColumn(LocalizableString caption, int width, Func<TObj, bool> getter);

        /// <summary>
        /// This overload takes one fixed KeyValueList for all rows, while the next one computes the
        /// allowed values per row object. In both overloads, comparer is an optional equality
        /// function for TCol values that is null by default.
        /// </summary>
        DropDownEtoGridColumn<TObj, TCol> AddDropDownColumn<TCol>(LocalizableString caption, int width,
            KeyValueList<TCol> allowedValues,
            Func<TObj, TCol> getter,
            Func<TCol, TCol, bool> comparer = null);

        DropDownEtoGridColumn<TObj, TCol> AddDropDownColumn<TCol>(LocalizableString caption, int width,
            Func<TObj, KeyValueList<TCol>> getAllowedValues,
            Func<TObj, TCol> getter,
            Func<TCol, TCol, bool> comparer = null);

        /// <summary>
        /// TCol must be an Enum, and predicate is an optional Func&lt;TCol, bool&gt; that is null
        /// by default.
        /// </summary>
        DropDownEtoGridColumn<TObj, TCol> AddDropDownEnumColumn<TCol>(LocalizableString caption, int width,
            Func<TObj, TCol> getter, Func<TCol, bool> predicate = null) where TCol : Enum;

        /// <summary>
        /// The two overloads differ only in whether a maxImageSize is passed.
        /// </summary>
        ImageEtoGridColumn<TObj> AddImageColumn(LocalizableString caption, int width, Func<TObj, Image> getter,
            Size maxImageSize);

        ImageEtoGridColumn<TObj> AddImageColumn(LocalizableString caption, int width, Func<TObj, Image> getter);

        /// <summary>
        /// Add an icon column to the left end of the grid,
        /// in an area without any column headers or grid lines.
        /// This is useful for icons that indicate a status of the row.
        /// </summary>
        ImageEtoGridColumn<TObj> AddIconColumn(Func<TObj, Image> getter,
            Func<TObj, Action> getClickAction = null);

        /// <summary>
        /// Unlike the overload above, this one takes a caption and a width. In both, getClickAction
        /// is optional and returns an Action per row.
        /// </summary>
        ImageEtoGridColumn<TObj> AddIconColumn(LocalizableString caption, int width, Func<TObj, Image> getter,
            Func<TObj, Action> getClickAction = null);

        /// <summary>
        /// getButtonText is called per row object, so each row can show its own text, and
        /// clickAction receives that row object.
        /// </summary>
        ButtonEtoGridColumn<TObj> AddButtonColumn(LocalizableString caption, int width,
            Func<TObj, LocalizableString> getButtonText, Action<TObj> clickAction);

        TextAndIconButtonEtoGridColumn<TObj> AddTextAndIconButtonColumn(LocalizableString caption, int width,
            Func<TObj, LocalizableString> getLabelText, Func<TObj, Image> getButtonImage, Action<TObj> clickAction);

        /// <summary>
        /// action here receives one row object, and in the Many variant below it receives an IList
        /// of them. image is optional in both.
        /// </summary>
        EtoGridToolButton<TObj> AddToolCustomButton(LocalizableString caption, Action<TObj> action,
            Image image = null);

        EtoGridToolButton<TObj> AddToolCustomManyButton(LocalizableString caption, Action<IList<TObj>> action,
            Image image = null);

        /// <summary>
        /// New and Add take a factory that returns a single TObj, and AddManyButton takes one that
        /// returns a sequence.
        /// </summary>
        EtoGridToolButton<TObj> AddToolNewButton(Func<TObj> createObject);

        EtoGridToolButton<TObj> AddToolAddButton(Func<TObj> addObject);

        EtoGridToolButton<TObj> AddToolAddManyButton(Func<IEnumerable<TObj>> addObjects);

        /// <summary>
        /// caption and image are both optional and null by default.
        /// </summary>
        EtoGridToolButton<TObj> AddToolEditButton(Action<TObj> editObject, LocalizableString? caption = null,
            Image image = null);

        /// <summary>
        /// Delete and Remove each come in a single-object form taking Action&lt;TObj&gt; and a Many
        /// form taking Action&lt;IList&lt;TObj&gt;&gt;.
        /// </summary>
        EtoGridToolButton<TObj> AddToolDeleteButton(Action<TObj> deleteObject);

        EtoGridToolButton<TObj> AddToolDeleteManyButton(Action<IList<TObj>> deleteObjects);

        EtoGridToolButton<TObj> AddToolRemoveButton(Action<TObj> removeObject);

        EtoGridToolButton<TObj> AddToolRemoveManyButton(Action<IList<TObj>> removeObjects);

        EtoGridToolButton<TObj> AddToolMoveUpButton(Action<TObj> moveUp);

        EtoGridToolButton<TObj> AddToolMoveDownButton(Action<TObj> moveDown);

        /// <summary>
        /// Check-all and uncheck-all take a per-object callback, an Action&lt;TObj&gt;, not a list.
        /// </summary>
        EtoGridToolButton<TObj> AddToolCheckAllButton(Action<TObj> checkItem);

        EtoGridToolButton<TObj> AddToolUncheckAllButton(Action<TObj> uncheckItem);

        /// <summary>
        /// throttlingTimeout defaults to ThrottlingTimeout.Default, whose value is 300, and
        /// initialSearchText defaults to null.
        /// </summary>
        EtoGridToolSearchBox<TObj> AddToolSearchBox(
            ThrottlingTimeout throttlingTimeout = ThrottlingTimeout.Default,
            string initialSearchText = null);

        /// <summary>
        /// Takes any number of GridFilter&lt;TObj&gt; values through params, including none.
        /// </summary>
        EtoGridToolFilter<TObj> AddToolFilter(params GridFilter<TObj>[] filters);

        /// <summary>
        /// mapping takes a row object and returns an object, which is the same shape as
        /// lineTransform in IGridCsvExporter.ExportCsvAsync.
        /// </summary>
        EtoGridToolButton<TObj> AddToolExportCsvButton(Func<TObj, Object> mapping, string initialFileName);

        void AddToolSeparator();

        /// <summary>
        /// Returns a typed Grid&lt;TObj&gt;, the same type IEtoGridToolBarItem.AddToolBarItem
        /// takes.
        /// </summary>
        Grid<TObj> GetUnderlyingGrid();

        ReadOnlyList<IEtoGridToolBarItem<TObj>> ToolbarItems { get; }
    }
}
