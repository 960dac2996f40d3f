using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    using Zenranix.Modeler.Controls.Grids;

    /// <summary>
    /// This interface defines the API for the grid which can be created
    /// using the grid factory. See GridFactory.cs and IGridFactory.cs
    /// </summary>
    public interface IGridConfig<TObj>
    {
        // These events are a convinient way (in many cases) to subscribe/unsubscribe multiple actions
        event Action<TObj, List<ToolStripItem>> ContextMenuShowing;
        /// <summary>
        /// Raised with the full list of selected row objects; a handler should expect the list to
        /// be empty when nothing is selected.
        /// </summary>
        event Action<List<TObj>> SelectionChanged;
        /// <summary>
        /// Carries every row that was activated at once, so a handler that opens editors should be
        /// ready for more than one object.
        /// </summary>
        event Action<List<TObj>> RowsActivated;
        /// <summary>
        /// Handlers set the drop effect on the DragEventArgs; the row object is the one under the
        /// cursor.
        /// </summary>
        event Action<TObj, DragEventArgs> DragOverItem;
        /// <summary>
        /// Fires for the row the data was dropped on, passing the same DragEventArgs so the dropped
        /// data can be read from it.
        /// </summary>
        event Action<TObj, DragEventArgs> DragDropOnItem;

        // Properties
        bool AllowSelection { get; set; }
        /// <summary>
        /// Only has an effect while AllowSelection is true; the many-row toolbar buttons depend on
        /// it to receive more than one object.
        /// </summary>
        bool MultiSelect { get; set; }
        /// <summary>
        /// With this off, a click selects a single cell rather than the row, which changes what
        /// SelectionChanged reports.
        /// </summary>
        bool FullRowSelect { get; set; }
        /// <summary>
        /// Row headers take horizontal space, so column widths passed to the Add methods should
        /// leave room for them when shown.
        /// </summary>
        bool RowHeadersVisible { get; set; }
        /// <summary>
        /// Hiding the headers also hides the captions given to every Add column method.
        /// </summary>
        bool ColumnHeadersVisible { get; set; }
        /// <summary>
        /// The move up and move down buttons rely on a sort order, so turning sorting off leaves
        /// them without effect.
        /// </summary>
        bool EnableSort { get; set; }
        /// <summary>
        /// Decides whether pressing Enter starts editing the current cell or activates the rows.
        /// </summary>
        bool EditOnEnter { get; set; }
        /// <summary>
        /// The Add tool button methods fill this toolbar, so their buttons are only reachable
        /// through it or the context menu when it is hidden.
        /// </summary>
        bool ShowToolbar { get; set; }
        /// <summary>
        /// Chooses how cells that cannot be edited are marked so the user can tell them apart.
        /// </summary>
        ReadOnlyCellMarkMode ReadOnlyCellMarkMode { get; set; }
        /// <summary>
        /// Drawn behind the rows, which makes it visible mainly when the grid holds few or no rows.
        /// </summary>
        Image BackgroundImage { get; set; }

        // Columns
        TextBoxGridColumn<TObj> AddTextColumn(string caption, int width, Func<TObj, string> getter);
        /// <summary>
        /// The opener returns the action to run when the link is clicked, so a row can give back a
        /// different action or none at all.
        /// </summary>
        LinkGridColumn<TObj> AddLinkColumn(string caption, int width, Func<TObj, string> getter, Func<TObj, Action> linkOpener);
        /// <summary>
        /// Add a column to the grid containing whole numbers (<c>long</c>).
        /// </summary>
        /// <param name="caption">The display name of the column.</param>
        /// <param name="width">The width of the column.</param>
        /// <param name="getter">The function to fetch the shown value from the data object of type <c>TObj</c>.</param>
        /// <returns>The <see cref="GridColumn{TObj, TCol}"/> object.</returns>
        GridColumn<TObj, long> AddNumberColumn(string caption, int width, Func<TObj, long> getter);
        /// <summary>
        /// The getter returns a non-nullable DateTime, so a row with no date still has to supply
        /// some value.
        /// </summary>
        GridColumn<TObj, DateTime> AddDateColumn(string caption, int width, Func<TObj, DateTime> getter);
        /// <summary>
        /// The getter only reads the value; toggling the box does not write back through it.
        /// </summary>
        CheckBoxGridColumn<TObj> AddCheckBoxColumn(string caption, int width, Func<TObj, bool> getter);
        /// <summary>
        /// The shown values come from allowedValues, so a getter result missing from that list has
        /// no matching entry to display.
        /// </summary>
        DropDownGridColumn<TObj, TCol> AddDropDownColumn<TCol>(string caption, int width, KeyValueList<TCol> allowedValues, Func<TObj, TCol> getter);
        /// <summary>
        /// The choices are taken from the members of the enum type TCol, so no value list is
        /// passed.
        /// </summary>
        DropDownGridColumn<TObj, TCol> AddDropDownEnumColumn<TCol>(string caption, int width, Func<TObj, TCol> getter) where TCol : Enum;
        /// <summary>
        /// The width parameter is named columnWidth here but means the same as width in the other
        /// Add methods.
        /// </summary>
        ImageGridColumn<TObj> AddImageColumn(string caption, int columnWidth, Func<TObj, Image> getter);

        // The buttons in the grid's toolbar.
        // (If some toolbar item does not fit your needs, you can use AddToolCustomButton,
        // which gives you full control over the icon, enabling, visibility, etc.)

        /// <summary>
        /// Adds a column to the grid containing buttons. The buttons are calculated rather than read from
        /// an object property, the column does not appear in the column chooser and it cannot
        /// be used for sorting. You probably should use SetNoSortColumn() if you add a button column.
        /// </summary>
        /// <param name="caption">Column header text</param>
        /// <param name="width">Column width in pixels</param>
        /// <param name="getButtonText">Function to calculate the text on the button, from the data object</param>
        /// <param name="clickAction">The action to do when a button is clicked, with the datat object as parameter</param>
        /// <returns>The <see cref="ButtonGridColumn"/> object.</returns>
        ButtonGridColumn<TObj> AddButtonColumn(string caption, int width, Func<TObj, string> getButtonText, Action<TObj> clickAction);

        /// <summary>
        /// This will add a custom toolbar button that performs an action on the object in the selected row.
        /// </summary>
        /// <param name="caption">Toolbar button caption</param>
        /// <param name="action">The 'onclick', with the corresponding data object as parameter.</param>
        /// <param name="image">The toolbar button classic icon image. In Studio Pro the icon is generated from the caption string.</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolCustomButton(string caption, Action<TObj> action, Image image = null);

        /// <summary>
        /// Same as above, but now this will run (single-click) on multiple selected rows.
        /// </summary>
        /// <param name="caption">Toolbar button caption</param>
        /// <param name="action">The 'onclick'</param>
        /// <param name="image">The toolbar button classic icon image. In Studio Pro the icon is generated from the caption string.</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolCustomManyButton(string caption, Action<List<TObj>> action, Image image = null);

        /// <summary>
        /// This will add a toolbar button that creates a new object and adds it to the grid.
        /// </summary>
        /// <param name="createObject">The function to create the new object</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolNewButton(Func<TObj> createObject);

        /// <summary>
        /// This will add a toolbar button that lets the user add an existing object to the grid (that is, create a new row).
        /// This can be used for example when the object is a new entity component or an existing association.
        /// </summary>
        /// <param name="addObject">Function to fetch (and possibly add) the new object</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolAddButton(Func<TObj> addObject);

        /// <summary>
        /// This will behave the same as with adding many objects - constructing the search window
        /// and running it in a foreach loop. Please check out the example implementation in Studio.
        /// </summary>
        /// <param name="addObjects">Function to parse and filter out the objects passed as parameter</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolAddManyButton(Func<IEnumerable<TObj>> addObjects);

        /// <summary>
        /// This will add an edit button on the grid's toolbar.
        /// It will be active when exactly one item in the selected.
        /// </summary>
        /// <param name="editObject">The action for editing selected object, on double click</param>
        /// <param name="caption">Caption of the Edit button</param>
        /// <param name="image">Icon of the button</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolEditButton(Action<TObj> editObject, string caption = "Edit", Image image = null);

        /// <summary>
        /// This is similar to the remove button, except that this one removes the
        /// object from the actual model which, in case of Studio, would mean that
        /// this object should be really deleted.
        /// </summary>
        /// <param name="deleteObject">Action removing the object when confirmed</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolDeleteButton(Action<TObj> deleteObject);

        /// <summary>
        /// Same as above, but now this will run on many selected rows.
        /// </summary>
        /// <param name="deleteObjects">Action removing the objects when confirmed</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolDeleteManyButton(Action<List<TObj>> deleteObjects);

        /// <summary>
        /// This will add a remove button on the grid's toolbar.
        /// It will be active when an item in the grid is selected.
        /// </summary>
        /// <param name="removeObject">The action for removing an object from the grid</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolRemoveButton(Action<TObj> removeObject);

        /// <summary>
        /// Same as above, but removes many selected rows.
        /// </summary>
        /// <param name="removeObjects">The action for removing objects from the grid</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolRemoveManyButton(Action<List<TObj>> removeObjects);

        /// <summary>
        /// This will add an up button on the grid's toolbar. It will obviously work only when the grid
        /// has a defined SortColumn, because swapping the two rows will do nothing if there is no
        /// sorting - the up button only changes the SortValue of the GridData object of the row.
        /// </summary>
        /// <param name="moveUp">The action for swapping object's sort value with the previous row's</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolMoveUpButton(Action<TObj> moveUp);

        /// <summary>
        /// The analogous action on a down toolbar button.
        /// </summary>
        /// <param name="moveDown">The action for swapping the object's sort value with the next row's</param>
        /// <returns>The <see cref="GridToolButton"/> object.</returns>
        GridToolButton<TObj> AddToolMoveDownButton(Action<TObj> moveDown);

        /// <summary>
        /// Add separator in the gridmenu.
        /// </summary>
        void AddToolSeparator();

        /// <summary>
        /// Get the underlying grid. This is necessary for further customizations not supported by IGridConfig.
        /// For example for setting AutoSizeColumns.
        /// </summary>
        /// <returns>The <see cref="Grid"/> object.</returns>
        Grid GetUnderlyingGrid();

    }
}
