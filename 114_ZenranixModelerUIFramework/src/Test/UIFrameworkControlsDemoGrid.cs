/*
 * Builds a demo panel that shows every column type of the Eto-based grid. Check boxes and combo
 * boxes bind to private option properties. Each option setter updates its flag, keeps conflicting
 * flags consistent, may restyle or re-mark rows in the shared GridItems list, and then swaps
 * gridLambdaTarget. CollectControls lays out the options and then two grids over the same
 * GridItems list. The first grid is configured by InitGrid from the current flags. The second is a
 * fixed read-only grid. CreateGridItems produces rows whose values cycle through small static
 * tables by their 1-based position, so added rows continue the same pattern.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoGrid : IComponentTest
    {
        /// <summary>
        /// Row model shared by both grids. IsReadOnly is derived from Editable, so per-row
        /// editability and the read-only override always agree.
        /// </summary>
        public class DemoGridItem : BaseGridItem
        {
            public string Text { get; set; }
            public string ButtonLabel { get; set; }
            public bool Checked { get; set; }
            public DemoGridDropDownValue DropDownValue { get; set; }
            public DemoGridDropDownValue DynamicDropDownValue { get; set; }
            public DemoGridDropDownEnum DropDownEnumValue { get; set; }
            public Image Icon { get; set; }
            public Image Image { get; set; }
            public DateTime? Date { get; set; }
            public string LinkText { get; set; }
            public long Number { get; set; }
            public bool Editable { get; set; }
            public override bool IsReadOnly => !Editable;

            /// <summary>
            /// Builds a new three-entry list on each call, derived from the row's current Text. For
            /// example, "Item 3" gives "R_Item 3", "G_Item 3" and "B_Item 3". Because the entries
            /// are records compared by Value, a stored DynamicDropDownValue equals an entry of a
            /// rebuilt list only while Text is unchanged.
            /// </summary>
            public KeyValueList<DemoGridDropDownValue> GetDynamicDropDownValues()
            {
                return KeyValueList.FromList([
                    new DemoGridDropDownValue("R_" + Text),
                    new DemoGridDropDownValue("G_" + Text),
                    new DemoGridDropDownValue("B_" + Text)
                ]);
            }

            public override string ToString()
            {
                return Text;
            }
        }

        #pragma warning disable CS0659
        /// <summary>
        /// Record equality compares Value, so two separately created instances with the same string
        /// are equal. ToString returns just the Value instead of the record's default member
        /// listing.
        /// </summary>
        public record DemoGridDropDownValue(string Value)
        {
            public override string ToString()
            {
                return Value;
            }
        }
        #pragma warning restore CS0659

        public enum DemoGridDropDownEnum
        {
            Mercury,
            Venus,
            Earth,
            Mars
        }

        /// <summary>
        /// Picks which single delete button InitGrid makes visible in the toolbar.
        /// </summary>
        private enum DeleteOption
        {
            Delete,
            DeleteMany
        }

        /// <summary>
        /// Picks which add button is visible. There is exactly one Visible check per value, so
        /// exactly one of the three add buttons shows at a time.
        /// </summary>
        private enum AddOption
        {
            Add,
            AddMany,
            New
        }

        /// <summary>
        /// Created once per instance with 12 rows. Both grids and every option setter work on this
        /// same list, so a change made through one grid is in the other's source.
        /// </summary>
        public List<DemoGridItem> GridItems { get; } = CreateGridItems(false);

        private DeleteOption selectedDeleteOption;
        private AddOption selectedAddOption = AddOption.New;

        private bool showGridToolBar;
        private bool showGridHeader = true;
        private bool multiSelect;
        private bool iconButtons;
        private bool evenRowsReadOnly;
        private bool oddRowsReadOnly;
        private bool customColors;
        private bool nullDatesInOddRows;
        private bool isGridEditable = true;
        private bool fullRowSelect = true;
        private readonly IDialogs dialogs;

        /// <summary>
        /// Row tracked by the first grid. It is only wired up in single-select mode and stays null
        /// until a row is picked.
        /// </summary>
        [CanBeNull]
        private DemoGridItem Selected { get; set; }
        private static readonly Image[] gridIcons = [Theming.EtoIcons.Settings, Theming.EtoIcons.Action, Theming.EtoIcons.Bug];
        /// <summary>
        /// Slots are refilled with new bitmaps on every CreateGridItems call. Rows created earlier
        /// keep the bitmaps they were given.
        /// </summary>
        private static readonly Image[] gridImages = new Image[3];
        private static readonly KeyValueList<DemoGridDropDownValue> gridDropDownValues = KeyValueList.FromList([
            new DemoGridDropDownValue("Red"),
            new DemoGridDropDownValue("Green"),
            new DemoGridDropDownValue("Blue")
        ]);
        private static readonly string[] gridLinks = ["hub.example", "appstore.example", "cloud.example", "Just a label"];

        /// <summary>
        /// This and each option property below follow one pattern: store the flag, then replace
        /// gridLambdaTarget. That changes the identity of the object passed to InitLambdaTarget on
        /// the next CollectControls call.
        /// </summary>
        private bool MultiSelect
        {
            get => multiSelect;
            set
            {
                multiSelect = value;
                gridLambdaTarget = new object();
            }
        }

        private bool FullRowSelect
        {
            get => fullRowSelect;
            set
            {
                fullRowSelect = value;
                gridLambdaTarget = new object();
            }
        }

        private DeleteOption SelectedDeleteOption
        {
            get => selectedDeleteOption;
            set
            {
                selectedDeleteOption = value;
                gridLambdaTarget = new object();
            }
        }

        private AddOption SelectedAddOption
        {
            get => selectedAddOption;
            set
            {
                selectedAddOption = value;
                gridLambdaTarget = new object();
            }
        }

        private bool ShowGridToolBar
        {
            get => showGridToolBar;
            set
            {
                showGridToolBar = value;
                // The notice is shown only when the toolbar is turned on, not when it is turned
                // off.
                if (showGridToolBar)
                {
                    dialogs.Info("Please note that including the 'Edit (Enter)' button in the toolbar takes priority over pressing" + Environment.NewLine + 
                        "the Enter key, and thus overrides the default Enter functionality for all columns");
                }
                gridLambdaTarget = new object();
            }
        }

        private bool ShowGridHeader
        {
            get => showGridHeader;
            set
            {
                showGridHeader = value;
                gridLambdaTarget = new object();
            }
        }

        private bool IconButtons
        {
            get => iconButtons;
            set
            {
                iconButtons = value;
                gridLambdaTarget = new object();
            }
        }

        private bool IsGridEditable
        {
            get => isGridEditable;
            set
            {
                isGridEditable = value;
                // Turning editing off clears the three per-row styling modes. Turning it on leaves
                // them as they are.
                if (!isGridEditable)
                {
                    EvenRowsReadOnly = false;
                    OddRowsReadOnly = false;
                    CustomColors = false;
                }
                gridLambdaTarget = new object();
            }
        }

        private bool EvenRowsReadOnly
        {
            get => evenRowsReadOnly;
            set
            {
                evenRowsReadOnly = value;
                // Index 1, 3, 5… are the rows shown as "Item 2", "Item 4"…, which is why the
                // even-row flag walks odd zero-based indexes. The same mapping is used by
                // CreateGridItems.
                for (int i = 1; i < GridItems.Count; i += 2)
                {
                    GridItems[i].Editable = !evenRowsReadOnly;
                }
                // Read-only rows need an editable grid to be visible as a contrast, and they
                // exclude custom colors. The nested setters don't bounce back: IsGridEditable =
                // true skips its clearing branch, and CustomColors = false skips its branch.
                if (evenRowsReadOnly)
                {
                    IsGridEditable = true;
                    CustomColors = false;
                }
                gridLambdaTarget = new object();
            }
        }
        private bool OddRowsReadOnly
        {
            get => oddRowsReadOnly;
            set
            {
                oddRowsReadOnly = value;
                // Index 0, 2, 4… are the rows shown as "Item 1", "Item 3"…
                for (int i = 0; i < GridItems.Count; i += 2)
                {
                    GridItems[i].Editable = !oddRowsReadOnly;
                }
                if (oddRowsReadOnly)
                {
                    IsGridEditable = true;
                    CustomColors = false;
                }
                gridLambdaTarget = new object();
            }
        }

        private bool CustomColors
        {
            get => customColors;
            set
            {
                customColors = value;
                // Setting EvenRowsReadOnly and OddRowsReadOnly to false here also makes every row
                // editable again through their loops. Their own branches don't run for false, so
                // the calls don't recurse back into CustomColors.
                if (customColors)
                {
                    IsGridEditable = true;
                    EvenRowsReadOnly = false;
                    OddRowsReadOnly = false;
                }
                // Runs for both true and false, so turning the option off resets every row to the
                // default colors. When on, indexes 2, 5, 8… (every third row) get the critical
                // colors.
                for (int i = 0; i < GridItems.Count; i++)
                {
                    GridItems[i].BackgroundColor = ((i % 3) == 2 && customColors) ? ColorScheme.Console.Background.Critical : ColorScheme.Controls.Grid.CellBackgroundDefault;
                    GridItems[i].TextColor = ((i % 3) == 2 && customColors) ? ColorScheme.Console.Text.Critical : ColorScheme.Text.Default;
                }
                gridLambdaTarget = new object();
            }
        }

        private bool NullDatesInOddRows
        {
            get => nullDatesInOddRows;
            set
            {
                nullDatesInOddRows = value;
                // Touches zero-based indexes 0, 2, 4…. When the option is cleared, the date is
                // rebuilt from the zero-based index, so index 4 gets now plus four days.
                for (int i = 0; i < GridItems.Count; i += 2)
                {
                    GridItems[i].Date = nullDatesInOddRows ? null : DateTime.Now + TimeSpan.FromDays(i);
                }
                gridLambdaTarget = new object();
            }
        }

        /// <summary>
        /// Only its identity matters. Every option setter replaces it, so after any option change a
        /// different instance is handed to InitLambdaTarget.
        /// </summary>
        private object gridLambdaTarget = new object();

        public UIFrameworkControlsDemoGrid(IDialogs dialogs)
        {
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Lays out the option controls first, then the grids. Each check box reads and writes
        /// through the option properties, so their side effects run on every toggle.
        /// </summary>
        public void CollectControls(IGroup grp)
        {
            grp.AddLabel("This grid shows all available column types:");

            var autoFill = ColumnWidth.SizeToContent;

            var checkboxTable = grp.AddTable();
            checkboxTable.AddColumn(autoFill).AddCheckBox("Toolbar ").Get(() => ShowGridToolBar).Set(v => ShowGridToolBar = v);
            checkboxTable.AddColumn(autoFill).AddCheckBox("Header ").Get(() => ShowGridHeader).Set(v => ShowGridHeader = v);
            checkboxTable.AddColumn(autoFill).AddCheckBox("Multi-select ").Get(() => MultiSelect).Set(v => MultiSelect = v);
            checkboxTable.AddColumn(autoFill).AddCheckBox("Clickable icons ").Get(() => IconButtons).Set(v => IconButtons = v);
            checkboxTable.AddColumn(autoFill).AddCheckBox("Editable ").Get(() => IsGridEditable).Set(v => IsGridEditable = v);
            checkboxTable.AddColumn(autoFill).AddCheckBox("Even rows read-only ").Get(() => EvenRowsReadOnly).Set(v => EvenRowsReadOnly = v);
            checkboxTable.AddColumn(autoFill).AddCheckBox("Odd rows read-only ").Get(() => OddRowsReadOnly).Set(v => OddRowsReadOnly = v);
            checkboxTable.AddColumn(autoFill).AddCheckBox("Custom colors ").Get(() => CustomColors).Set(v => CustomColors = v);

            var checkboxTable2 = grp.AddTable();
            checkboxTable2.AddColumn(autoFill).AddCheckBox("Full row select ").Get(() => FullRowSelect).Set(v => FullRowSelect = v);
            checkboxTable2.AddColumn(autoFill).AddCheckBox("Null dates in odd rows ").Get(() => NullDatesInOddRows).Set(v => NullDatesInOddRows = v);
            
            var selectionTable = grp.AddTable();
            selectionTable.AddColumn(autoFill).AddLabel("Toolbar buttons ");
            selectionTable.AddColumn(autoFill).AddComboBoxEnum<AddOption>("Add option").Get(() => SelectedAddOption).Set(v => SelectedAddOption = v).ShowLabel(false);
            selectionTable.AddSpacing();
            selectionTable.AddColumn(autoFill).AddComboBoxEnum<DeleteOption>("Delete option").Get(() => SelectedDeleteOption).Set(v => SelectedDeleteOption = v).ShowLabel(false);

            // The selection label and the TrackSelection binding are both skipped in multi-select
            // mode, so Selected keeps its last single-select value there.
            if (!MultiSelect)
            {
                grp.AddLabel(Selected == null ? "Selected item: (none)" : $"Selected item: {Selected.Text} / Color: {Selected.DropDownValue} / Planet: {Selected.DropDownEnumValue} / Checked: {Selected.Checked}");
            }

            // The grid reads GridItems through a lambda and is configured by InitGrid with the
            // styling flag off. Its editability comes from IsGridEditable as it is when this line
            // runs.
            var gridSpec = grp.AddGrid("Columns Grid", () => GridItems, config => InitGrid(config, false), 250)
                .Resizable()
                .InitLambdaTarget(gridLambdaTarget)
                .Editable(IsGridEditable);
            if (!MultiSelect)
            {
                gridSpec.TrackSelection(PointerUtil.New(() => Selected, v => Selected = v));
            }

            grp.AddLabel("The cells in this grid below should be read-only, because they don't have setters:");
            // Uses the same GridItems list as the first grid. It has no setters, so edits made in
            // the first grid show here but cannot be made here.
            grp.AddGrid("Readonly Grid", () => GridItems, InitReadonlyGrid, 150);
        }

        /// <summary>
        /// forStylingDemo adds the add/edit toolbar buttons even without the toolbar option. It
        /// also drops the extra text, dynamic and enum drop-down, image, date and number columns.
        /// The full toolbar still needs ShowGridToolBar.
        /// </summary>
        public void InitGrid(IEtoGridConfig<DemoGridItem> config, bool forStylingDemo)
        {
            if (ShowGridToolBar || forStylingDemo)
            {
                // All three add buttons are registered. Their Visible checks compare against
                // SelectedAddOption, so only the chosen one appears.
                config.AddToolNewButton(AddDemoGridItem).Visible(_ => SelectedAddOption == AddOption.New);
                config.AddToolAddButton(AddDemoGridItem).Visible(_ => SelectedAddOption == AddOption.Add);
                config.AddToolAddManyButton(AddDemoGridItems).Visible(_ => SelectedAddOption == AddOption.AddMany);
                // The edit button is given an action that does nothing.
                config.AddToolEditButton(_ => { });
            }
            if (ShowGridToolBar)
            {
                config.AddToolSeparator();
                // Delete and delete-many work the same way as the add buttons: both are registered
                // and SelectedDeleteOption decides which is visible.
                config.AddToolDeleteButton(item => GridItems.Remove(item)).Visible(_ => SelectedDeleteOption == DeleteOption.Delete);
                config.AddToolDeleteManyButton(RemoveSelectedItems).Visible(_ => SelectedDeleteOption == DeleteOption.DeleteMany);
                config.AddToolMoveUpButton(item => GridItems.MoveUp(item));
                config.AddToolMoveDownButton(item => GridItems.MoveDown(item));
              
                config.AddToolSeparator();
                config.AddToolCustomButton("Custom", CustomActionSingle, Theming.EtoIcons.Bug);
                config.AddToolCustomManyButton("Custom", CustomActionMultiple, Theming.EtoIcons.Bug);
                
                config.AddToolExportCsvButton(GridItemExportMapper, "DemoGridExport");
                config.AddToolSearchBox(Controls.Search.ThrottlingTimeout.Default).WithAutomationId("DemoToolSearchBox");
            }

            config.ColumnHeadersVisible = ShowGridHeader;
            config.MultiSelect = MultiSelect;
            config.FullRowSelect = FullRowSelect;

            // This first text column has no Set, so it shows Text without writing edits back. The
            // "Editable Text" column writes to the same Text property.
            config.AddTextColumn("Text", 50, item => item.Text).Searchable().Editable(item => item.Editable);
            if (!forStylingDemo)
            {
                config.AddTextColumn("Editable Text", 50, item => item.Text)
                    .Searchable().Set((item, value) => item.Text = value).Editable(item => item.Editable);
                config.AddTextColumn("Not Searchable Text", 50, item => item.Text)
                    .Searchable(false).Set((item, value) => item.Text = value).Editable(item => item.Editable);
            }
            // The click handler reads ButtonLabel when clicked, so it reports the row's current
            // label.
            config.AddButtonColumn("Button", 50, item => (LocalizableString) item.ButtonLabel, item => dialogs.Info("Button '" + item.ButtonLabel + "' clicked.")).Editable(item => item.Editable);
            config.AddCheckBoxColumn("CheckBox", 40, item => item.Checked).Set((item, value) => item.Checked = value).Editable(item => item.Editable);
            config.AddDropDownColumn("DropDown", 40, gridDropDownValues, item => item.DropDownValue).Set((item, value) => item.DropDownValue = value).Editable(item => item.Editable);
            if (!forStylingDemo)
            {
                config.AddDropDownColumn("Dynamic DropDown", 40, item => item.GetDynamicDropDownValues(), item => item.DynamicDropDownValue).Set((item, value) => item.DynamicDropDownValue = value).Editable(item => item.Editable);
                config.AddDropDownEnumColumn<DemoGridDropDownEnum>("Enum DropDown", 40, item => item.DropDownEnumValue).Set((item, value) => item.DropDownEnumValue = value).Editable(item => item.Editable);
            }

            // When clickable icons are off, no handler is passed. When they are on,
            // IconClickAction still returns none for read-only rows.
            config.AddIconColumn(item => item.Icon, IconButtons ? IconClickAction : null).Editable(item => item.Editable);

            if (!forStylingDemo)
            {
                config.AddImageColumn("Image", 50, item => item.Image, new Size(50, 50)).Editable(item => item.Editable);
            }

            if (!forStylingDemo)
            {
                // The date column's colors depend only on the CustomColors flag, not on the row.
                // When the flag is on, the whole column is critical-colored, unlike the
                // every-third-row coloring of the rows.
                config.AddDateColumn("Date", 70, item => item.Date)
                      .Editable(item => item.Editable)
                      .BackColor(_ => CustomColors ? ColorScheme.Console.Background.Critical : ColorScheme.Controls.Grid.CellBackgroundDefault)
                      .ForeColor(_ => CustomColors ? ColorScheme.Console.Text.Critical : ColorScheme.Text.Default);
            }
            config.AddLinkColumn("Link", 70, item => item.LinkText, GetLinkAction).Editable(item => item.Editable);

            if (!forStylingDemo)
            {
                config.AddNumberColumn("Number", 30, item => item.Number)
                    .ToolTip(item => $"Tooltip for {item.Number}")
                    .Editable(item => item.Editable);
            }

            // Runs each time the context menu opens and appends Cut, Copy, a separator and Paste
            // to the list passed in.
            config.ContextMenuShowing += (_, list) =>
            {
                list.Add(new ButtonToolItem
                {
                    Text = "Cut",
                });

                list.Add(new ButtonToolItem
                {
                    Text = "Copy"
                });

                list.Add(new SeparatorToolItem());

                list.Add(new ButtonToolItem
                {
                    Text = "Paste"
                });
            };
        }

        /// <summary>
        /// Shapes one CSV row. Text is exported twice, under Text and ExportText. Icon, Image,
        /// DynamicDropDownValue and Editable are left out.
        /// </summary>
        private object GridItemExportMapper(DemoGridItem item)
        {
            return new
            {
                Text = item.Text,
                ExportText = item.Text,
                ButtonLabel = item.ButtonLabel,
                Checked = item.Checked,
                DropDownValue = item.DropDownValue,
                DropDownEnumValue = item.DropDownEnumValue,
                LinkText = item.LinkText,
                Date = item.Date,
                Number = item.Number
            };
        }

        /// <summary>
        /// Returns no action for link texts without a dot. "Just a label" gets none, while
        /// "hub.example" gets a click that shows an info dialog.
        /// </summary>
        private Action GetLinkAction(DemoGridItem demoGridItem)
        {
            if (!demoGridItem.LinkText.Contains("."))
            {
                return null;
            }
            return () => dialogs.Info("Link '" + demoGridItem.LinkText + "' clicked.");
        }

        /// <summary>
        /// Read-only rows get no click action, so their icons are not clickable even when clickable
        /// icons are on.
        /// </summary>
        private Action IconClickAction(DemoGridItem demoGridItem)
        {
            if (!demoGridItem.Editable)
            {
                return null;
            }
            return () => dialogs.Info("Icon of row item '" + demoGridItem.Text + "' clicked.");
        }

        private void CustomActionMultiple(IList<DemoGridItem> _selectedItems)
        {
            // Joins the selected rows' Text values with CommaSeparated, e.g. "Item 1, Item 3".
            string selectedItemsString = _selectedItems.Select(item => item.Text).CommaSeparated();
            dialogs.Info("This is custom tool many button", selectedItemsString);
        }

        private void CustomActionSingle(DemoGridItem selectedItem)
        {
            dialogs.Info("This is custom tool button", selectedItem.Text);
        }

        /// <summary>
        /// Every column is given only a getter, which is what makes this grid's cells non-editable.
        /// </summary>
        private static void InitReadonlyGrid(IEtoGridConfig<DemoGridItem> config)
        {
            config.AddTextColumn("Text", 150, item => item.Text);
            config.AddCheckBoxColumn("CheckBox", 50, item => item.Checked);
            config.AddDropDownColumn("DropDown", 150, gridDropDownValues, item => item.DropDownValue);
            config.AddDropDownEnumColumn("EnumDropDown", 150, item => item.DropDownEnumValue);
        }

        /// <summary>
        /// Builds the initial 12 rows with all rows editable and default colors.
        /// </summary>
        private static List<DemoGridItem> CreateGridItems(bool isReadonlyGrid)
        {
            return CreateGridItems(12, 0, false, false, false, isReadonlyGrid);
        }

        /// <summary>
        /// Rows are numbered from existingNumberOfItems + 1, so each value cycles from the row's
        /// global 1-based position. For existing = 12 and count = 1, i = 13 and every index is 12
        /// mod its table size. That gives the Settings icon, the first image, "Red", Mercury and
        /// "hub.example". The row is unchecked, its Number is 1013, it is editable unless
        /// disableOddRows, and it has default colors because 12 % 3 is 0.
        /// </summary>
        public static List<DemoGridItem> CreateGridItems(int numberOfItems, int existingNumberOfItems, bool disableEvenRows, bool disableOddRows, bool customColors, bool isReadonlyGrid = false)
        {
            gridImages[0] = CreateGridBitmap(100, 50);
            gridImages[1] = CreateGridBitmap(50, 100);
            gridImages[2] = CreateGridBitmap(100, 100);
            int iconsCount = gridIcons.Length;
            int imagesCount = gridImages.Length;
            int dropDownValuesCount = gridDropDownValues.Count;
            // The enum count is used as the modulus, and the index is cast straight to the enum.
            // This relies on the members running 0 to 3 in declaration order.
            int dropDownEnumValuesCount = EnumUtil.GetValues<DemoGridDropDownEnum>().Count;
            int linksCount = gridLinks.Length;
            List<DemoGridItem> items = new List<DemoGridItem>();
            for (int i = existingNumberOfItems + 1; i <= existingNumberOfItems + numberOfItems; i++)
            {
                int iconsIndex = (i - 1) % iconsCount;
                int imagesIndex = (i - 1) % imagesCount;
                int dropDownValuesIndex = (i - 1) % dropDownValuesCount;
                int dropDownEnumValuesIndex = (i - 1) % dropDownEnumValuesCount;
                int linksIndex = (i - 1) % linksCount;
                var item = new DemoGridItem
                {
                    Text = $"Item {i}",
                    ButtonLabel = $"Click {i}",
                    Checked = i % 2 == 0,
                    DropDownValue = gridDropDownValues[dropDownValuesIndex].Value,
                    DropDownEnumValue = (DemoGridDropDownEnum) dropDownEnumValuesIndex,
                    Icon = gridIcons[iconsIndex],
                    Image = gridImages[imagesIndex],
                    Date = DateTime.Now + TimeSpan.FromDays(i),
                    LinkText = gridLinks[linksIndex],
                    Number = 1000 + i,
                    Editable = ((i - 1) % 2 == 0 && !disableOddRows || ((i - 1) % 2 == 1 && !disableEvenRows)),
                    BackgroundColor = ((((i - 1) % 3) == 2) && !isReadonlyGrid && customColors) ? ColorScheme.Console.Background.Critical : ColorScheme.Controls.Grid.CellBackgroundDefault,
                    TextColor = ((((i - 1) % 3) == 2) && !isReadonlyGrid && customColors) ? ColorScheme.Console.Text.Critical : ColorScheme.Text.Default,
                };
                // Uses the same index as DropDownValue. For "Item 2", index 1 gives "G_Item 2".
                item.DynamicDropDownValue = item.GetDynamicDropDownValues().ElementAt(dropDownValuesIndex).Value;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Draws a red frame, a green frame inset 5 pixels, a blue area inset 10 pixels, and a
        /// 50-pixel white circle centered in the bitmap. For 50×100 the circle sits at (0, 25).
        /// </summary>
        private static Bitmap CreateGridBitmap(int width, int height)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            // Disposing the Graphics ends drawing before the bitmap is returned.
            using (var graphics = new Graphics(bitmap))
            {
                graphics.FillRectangle(Colors.Red, 0, 0, width, height);
                graphics.FillRectangle(Colors.Green, 5, 5, width - 10, height - 10);
                graphics.FillRectangle(Colors.Blue, 10, 10, width - 20, height - 20);
                graphics.FillEllipse(Colors.White, (width - 50) * 0.5f, (height - 50) * 0.5f, 50, 50);
            }
            return bitmap;
        }

        private DemoGridItem AddDemoGridItem()
        {
            // Passes the current read-only and color flags so a new row follows the active modes.
            // GridItems.Count is passed as the existing count, so its number continues after the
            // last row.
            DemoGridItem item = CreateGridItems(1, GridItems.Count, evenRowsReadOnly, oddRowsReadOnly, customColors)[0];
            GridItems.Add(item);
            return item;
        }

        private List<DemoGridItem> AddDemoGridItems()
        {
            // Adds three rows numbered after the current count in one step and returns them to the
            // toolbar button.
            List<DemoGridItem> newItems = CreateGridItems(3, GridItems.Count, evenRowsReadOnly, oddRowsReadOnly, customColors);
            GridItems.AddRange(newItems);
            return newItems;
        }

        private void RemoveSelectedItems(IList<DemoGridItem> selectedItems)
        {
            // Removes each selected row from the shared list, so both grids lose it.
            foreach (var selectedItem in selectedItems)
            {
                GridItems.Remove(selectedItem);
            }
        }
    }
}
