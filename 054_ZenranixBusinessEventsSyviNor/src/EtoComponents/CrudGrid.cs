/*
 * Wraps a styled GridView in a group box with an Edit button and, depending on the callbacks, Add
 * and Delete buttons. Button actions and double-clicks go through ICrudGridOperations. Edit and
 * Delete are enabled only while a row is selected. CreateComponents creates the buttons, so it
 * must run before SetData is first given rows, because that call updates the Edit button state.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents;

public class CrudGrid<T> where T : class
{
    private readonly ICrudGridOperations<T> callbacks;
    private readonly GridView grid;
    private ToolBarButton? addButton;
    private ToolBarButton? editButton;
    private ToolBarButton? deleteButton;
    private readonly string title;
    private readonly IThemeService themeService;

    public CrudGrid(ICrudGridOperations<T> callbacks, string title, IThemeService themeService)
    {
        this.callbacks = callbacks;
        this.title = title;
        this.themeService = themeService;
        grid = this.themeService.CreateStyledGrid<T>();
    }

    public void SetData(IEnumerable<T> items)
    {
        // True only on the first load, when no data store has been set yet.
        var itemCountAtStart = grid.DataStore == null;
        grid.DataStore = items;
        // The first row is auto-selected only on that first non-empty load. Later reloads leave
        // selection to the grid.
        if (itemCountAtStart && items.Any())
        {
            grid.SelectRow(0);
            UpdateButtonState();
        }
    }
    public GridView Grid => grid;
    public Button AddButton => addButton;

    public T? SelectedObject => grid.SelectedItem as T;

    /// <summary>
    /// Reads false and ignores writes when no Add button exists, meaning CanAdd was false or the
    /// components have not been created yet.
    /// </summary>
    public bool AddButtonEnabled
    {
        get => addButton?.Enabled ?? false;
        set
        {
            if (addButton != null)
            {
                addButton.Enabled = value;
            }
        }
    }

    public GroupBox CreateComponents()
    {
        var toolbar = new StackLayout { Items = { editButton } };
        toolbar.Style = "ToolBarStyle";
        // Add appears only when the callbacks supply an add action, and it is placed before Edit.
        if (callbacks.CanAdd())
        {
            addButton = new ToolBarButton((_, _) => callbacks.OnAdd())
            {
                Text = "Add",
                Image = themeService.Add,
                Enabled = true
            };
            toolbar.Items.Add(addButton);
        }
        // Passes the current selection, which may be null. Starts disabled until a row is
        // selected.
        editButton = new ToolBarButton((_, _) => callbacks.OnEdit(SelectedObject))
        {
            Text = "Edit",
            Image = themeService.Edit,
            Enabled = false
        };
        toolbar.Items.Add(editButton);

        if (callbacks.CanDelete())
        {
            deleteButton = new ToolBarButton((_, _) =>
            {
                // Delete is never called with null, even if it is clicked without a selection.
                if (SelectedObject != null)
                {
                    callbacks.OnDelete(SelectedObject);
                }
            })
            {
                Text = "Delete",
                Image = themeService.Clear,
                Enabled = false
            };
            toolbar.Items.Add(deleteButton);
        }

        // A double-click calls OnEdit even when no row is selected, so the edit callback may
        // receive null.
        grid.MouseDoubleClick += (_, _) => callbacks.OnEdit(SelectedObject);
        grid.SelectionChanged += (_, _) => UpdateButtonState();

        var layout = new StackLayout
        {
            Padding = new Padding(5, 5, 5, 5),
            Items = { toolbar }
        };
        layout.Items.Add(new StackLayoutItem(grid) { Expand = true });
        layout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        layout.VerticalContentAlignment = VerticalAlignment.Stretch;
        layout.Height = 190;

        return new GroupBox { ID = title, Text = title, Content = layout, Padding = new Padding(0, 0, 0, 5)  }; ;
    }

    private void UpdateButtonState()
    {
        // SelectedRow is -1 when nothing is selected, which disables Edit and, if it exists,
        // Delete.
        var enabled = grid.SelectedRow > -1;
        editButton.Enabled = enabled;
        if (deleteButton != null)
        {
            deleteButton.Enabled = enabled;
        }
    }
}
