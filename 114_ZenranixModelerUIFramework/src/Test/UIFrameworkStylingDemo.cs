/*
 * Builds a demo form that lays out one of each UIFramework control type twice: once directly on
 * the form and once inside the first page of a tab control. Each copy also includes a group that
 * repeats the controls in disabled form. CollectControls calls AddControls for each copy, so both
 * copies bind through Get and Set lambdas to the same private properties and fields of this
 * instance. The constructor fills treeNodes and picks the selected tree item before
 * CollectControls can run. Button, link and menu callbacks report clicks through the injected
 * dialogs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.DateTimePickers;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    class UIFrameworkStylingDemo : DefaultFormSpec
    {
        /// <summary>
        /// Used by the click callbacks to show Info messages, and handed to the grid helper.
        /// </summary>
        private readonly IDialogs dialogs;
        /// <summary>
        /// Grid helper whose InitGrid configures the grid that shows the rows in gridItems.
        /// </summary>
        private readonly UIFrameworkControlsDemoGrid demoGrid;

        public override string Title => Localizations.NotI18n("UIFramework Styling Demo");
        public override string HelpPageName => "dialogs";
        public override int Width => 1130;
        public override int ControlMargin => 95;

        /// <summary>
        /// Shared by the editable textbox and the combobox, and read by their disabled copies, so a
        /// value typed into one is what the others read.
        /// </summary>
        private string Text { get; set; } = "Text value";
        /// <summary>
        /// Six strings, Multiline text 1 through Multiline text 6, passed through NewlineSeparated
        /// to fill the three-row multiline box.
        /// </summary>
        private string MultiLineText { get; set; }= Enumerable.Range(1, 6).Select(i => $"Multiline text {i}").NewlineSeparated();
        private string Radio { get; set; } = "Radio 1";
        private bool Bool { get; set; }
        private bool ToggleBool { get; set; }
        /// <summary>
        /// Shared by the dropdown over 1, 2, 3 and the numeric picker: picking 2 in the dropdown
        /// sets Number to 2, which the picker then reads.
        /// </summary>
        private int Number { get; set; } = 3;
        private System.DateTime DateTime { get; set; } = System.DateTime.Now;
        /// <summary>
        /// Converted to a SecureString once, at construction; the password boxes get and set this
        /// SecureString rather than a plain string.
        /// </summary>
        private System.Security.SecureString Password { get; set; } = SecureStringUtil.ToSecureString("My Secret");
        /// <summary>
        /// Starts with "Two" only, so of One, Two, Three that is the one entry initially checked.
        /// </summary>
        private IList<string> ListOfChoices { get; set; } = new List<string> { "Two" };
        /// <summary>
        /// Holds the item object a node wraps, not the Node itself; CreateTreeNodes points it at
        /// the object behind Node 1.
        /// </summary>
        private object SelectedTreeItem { get; set; }
        /// <summary>
        /// Built once, so the grid's data lambda returns this same sequence every time it is asked.
        /// </summary>
        private readonly IEnumerable<UIFrameworkControlsDemoGrid.DemoGridItem> gridItems = UIFrameworkControlsDemoGrid.CreateGridItems(2, 0, false, false, false);
        private readonly IList<INode<object>> treeNodes = new List<INode<object>>();

        /// <summary>
        /// Tree data is built here, ahead of any CollectControls call, so the tree binding finds
        /// both nodes and a selection.
        /// </summary>
        public UIFrameworkStylingDemo(IDialogs dialogs)
        {
            this.dialogs = dialogs;
            demoGrid = new UIFrameworkControlsDemoGrid(dialogs);
            CreateTreeNodes();
        }

        /// <summary>
        /// Builds two top-level nodes, the second holding two children and starting expanded, then
        /// selects the first node's item.
        /// </summary>
        private void CreateTreeNodes()
        {
            var rootItem = new object();
            var rootNode = new Node<object>(rootItem, "Node 1", EtoIcons.Action);
            var node2 = new Node<object>(new object(), "Node 2", EtoIcons.Action);
            var childNode = new Node<object>(new object(), "Node 2a", EtoIcons.Settings);
            var childNode2 = new Node<object>(new object(), "Node 2b", EtoIcons.Settings);
            node2.AddRange(new[] {childNode, childNode2});
            node2.InitiallyExpanded = true;

            treeNodes.AddRange(new[] {rootNode, node2}); 
            // Uses the very instance rootItem that Node 1 wraps, so the selection refers to that
            // node's item.
            SelectedTreeItem = rootItem;
        }

        /// <summary>
        /// Puts a note and a divider above a two-column table: the left column gets the controls
        /// directly, the right gets them inside a tab control. The same control set therefore
        /// appears twice with identical bindings.
        /// </summary>
        public override void CollectControls(IGroup grp2, IUIFrameworkForm uiForm)
        {
            grp2.AddLabel(Localizations.NotI18n("This shows the styling of all UIFramework controls, both inside and outside a tab control"), 0, false);
            grp2.AddHorizontalDivider();
            var grp = grp2.AddTable();
            AddControls(grp.AddColumn(ColumnWidth.AutoExpand));
            grp.AddSpacing();
            AddTabControl(grp.AddColumn(ColumnWidth.AutoExpand));
        }

        /// <summary>
        /// Only the first page carries controls; pages 2 and 3 each hold a single label.
        /// </summary>
        private void AddTabControl(IGroup grp)
        {
            var tabs = grp.AddTabControl();
            var tab1 = tabs.AddTabPage(Localizations.NotI18n("Tab page 1"));
            AddControls(tab1);
            var tab2 = tabs.AddTabPage(Localizations.NotI18n("Tab page 2"));
            tab2.AddLabel(Localizations.NotI18n("This tab page is empty."), 0, false);
            var tab3 = tabs.AddTabPage(Localizations.NotI18n("Tab page 3"));
            tab3.AddLabel(Localizations.NotI18n("This tab page is empty."), 0, false);
        }

        /// <summary>
        /// Appends to grp, in order: a top row table (grp4), a group box with a nested group, a
        /// split container with grid and tree, and a group of disabled controls. It runs once per
        /// copy, so every control it creates binds to the same members of this instance.
        /// </summary>
        private void AddControls(IGroup grp)
        {
            // grp4 is a row of columns. More columns are appended to it later, after the group box
            // is built, so the checked list and multiline box land at the end of this top row
            // rather than inside the group box.
            var grp4 = grp.AddTable();
            var cnt2 = grp4.AddColumn(ColumnWidth.ControlMargin);
            cnt2.AddLabel(Localizations.NotI18n("Not in a group"), 0, false);
            var tb2 = grp4.AddColumn(ColumnWidth.AutoExpand);
            tb2.AddTextBox(Localizations.NotI18n("Textbox")).ShowLabel(false).Get(()=> Text).Set(v=> Text = v);
            
            grp4.AddSpacing();
            
            var button = grp4.AddColumn(ColumnWidth.Absolute(80));
            button.AddButton(Localizations.NotI18n("Button"), ()=> dialogs.Info(Localizations.NotI18n("Button clicked")));
            grp4.AddSpacing();
            var segmentButton = grp4.AddColumn(ColumnWidth.Absolute(160));
            // The main click and each of the two menu items show their own Info message.
            segmentButton.AddButton(Localizations.NotI18n("Segmented Button"), ()=> dialogs.Info(Localizations.NotI18n("Button clicked")))
                .WithMenuItems(new MenuItemModel[] {
                    new ActionMenuItemModel("Item 1", ()=> dialogs.Info(Localizations.NotI18n("Item 1 clicked"))),
                    new ActionMenuItemModel("Item 2", ()=> dialogs.Info(Localizations.NotI18n("Item 2 clicked")))
                    });

            var grp2 = grp.AddGroupBox(Localizations.NotI18n("Here starts a group"));
            grp2.AddComboBox<int>(Localizations.NotI18n("Dropdown"), new[] {1, 2, 3}, v => (LocalizableString) v.ToString())
                .Get(() => Number)
                .Set(v => Number = v);
            // Bound to Text like the first textbox, just as the dropdown above shares Number with
            // the numeric picker; each pair edits one value.
            grp2.AddComboBoxString(Localizations.NotI18n("Combobox"), new[] {"1", "2", "3"}, allowTyping: true)
                .Get(()=>Text)
                .Set(v=> Text = v);
            var col2 = grp2.AddGroupBox(Localizations.NotI18n("This is a nested group")).AddTable();
            var cnt = col2.AddColumn(ColumnWidth.AutoExpand);
            
            var kol4 = cnt.AddTable();
            kol4.AddColumn(ColumnWidth.ControlMargin).AddLabel(Localizations.NotI18n("Links"), 0, false);
            // This link runs a callback, while the external link below is given a Uri instead of
            // an action.
            kol4.AddColumn(ColumnWidth.SizeToContent).AddLink(Localizations.NotI18n("Internal link"), 
                ()=> dialogs.Info(Localizations.NotI18n("Link clicked")));
            kol4.AddSpacing();
            kol4.AddColumn(ColumnWidth.SizeToContent).AddLink(Localizations.NotI18n("External link"),
                new System.Uri("https://product.example"));
            
            cnt.AddPasswordTextBox(Localizations.NotI18n("Password"))
                .Get(()=> Password)
                .Set(v=> Password= v);
            cnt.AddRadioButtons<string>(Localizations.NotI18n("Radio buttons"), new[] {"Radio 1", "Radio 2", "Radio 3"}, v => (LocalizableString)v)
                .Get(()=>Radio)
                .Set(v=> Radio = v);
            var kol3 = cnt.AddTable();
            kol3.AddColumn(ColumnWidth.ControlMargin).AddLabel(Localizations.NotI18n("Checkboxes"), 0, false);
            kol3.AddColumn(ColumnWidth.SizeToContent).AddCheckBox(Localizations.NotI18n("Checkbox 1"))
                .Get(()=> Bool)
                .Set(v=> Bool = v);
            kol3.AddSpacing();
            // Bound inverted to Bool: it reads Bool == false and writes !v, so the two checkboxes
            // always show opposite states. Ticking Checkbox 2 sets Bool to false and clears
            // Checkbox 1.
            kol3.AddColumn(ColumnWidth.SizeToContent).AddCheckBox(Localizations.NotI18n("Checkbox 2"))
                .Get(()=> Bool == false)
                .Set(v=>Bool = !v);
            
            cnt.AddNumericUpDown(Localizations.NotI18n("Numeric picker"))
                .Get(()=> Number)
                .Set(v=> Number = v);

            // Built from a DateTimeEditController in date-and-time mode with short date and time
            // formats; it binds to DateTime, which holds the current time taken at construction.
            cnt.AddFormControl<System.DateTime>(Localizations.NotI18n("Datetime picker"),
                    new DateTimeEditController(Eto.Forms.DateTimePickerMode.DateTime, DateFormat.ShortDate, TimeFormat.ShortTime, true))
                .Get(()=> DateTime)
                .Set(v=> DateTime = v);

            cnt.AddToggle(Localizations.NotI18n("Toggle"))
                .Get(()=> ToggleBool)
                .Set(v => ToggleBool = v);

            grp4.AddSpacing();

            var cnt3 = grp4.AddColumn(ColumnWidth.Absolute(150));
            // The setter copies whatever sequence the control hands back into a new List with
            // ToList before storing it.
            cnt3.AddGroupBox(Localizations.NotI18n("List of checkboxes")).AddCheckedListBox(Localizations.NotI18n("CheckedListBox"), new[] { "One", "Two", "Three" })
                .ShowLabel(false).Height(75)
                .Get(()=> ListOfChoices)
                .Set(v => ListOfChoices = v.ToList());
            
            cnt3.AddMultilineTextBox(Localizations.NotI18n("Multiline textbox"), 3).ShowLabel(false)
                .Get(()=> MultiLineText)
                .Set(v=>MultiLineText = v);

            // The split's first panel holds the grid and the tree side by side at height 120; the
            // second panel holds only a label.
            var split = grp.AddSplitContainer();
            var panel = split.FirstPanel.AddTable();
            // Rows come from gridItems, and demoGrid.InitGrid configures the grid with its second
            // argument set to true.
            panel.AddColumn(ColumnWidth.AutoExpand).AddGrid<UIFrameworkControlsDemoGrid.DemoGridItem>("Grid", ()=> gridItems, 
                config=> demoGrid.InitGrid(config, true), height: 120).Resizable(true);
            panel.AddSpacing();
            // Tree columns come from a single IconsAndLabelTreeColumn and nodes from treeNodes;
            // the filter is hidden and the selection is bound to SelectedTreeItem.
            panel.AddColumn(ColumnWidth.Absolute(150))
                .AddTree<object, IconsAndLabelTreeItemViewModel>("Tree1", () => new[] { new IconsAndLabelTreeColumn() }, ()=> treeNodes)
                .Height(120).Resizable().ShowFilter(false)
                .Get(()=> SelectedTreeItem).Set(value => SelectedTreeItem = value);
            split.SecondPanel.AddLabel(Localizations.NotI18n("There is a horizontal splitter above this line"), 0, false);
            
            // Value controls in this group get only a Get binding and no Set, so they show the
            // same values as the editable controls but never write back. The buttons are switched
            // off with Enabled(false) and the checked list with Editable(false).
            var disabled = grp.AddGroupBox(Localizations.NotI18n("These controls are disabled")).AddTable();
            
            var col5 = disabled.AddColumn(ColumnWidth.AutoExpand);
            col5.AddTextBox(Localizations.NotI18n("Textbox")).Get(()=> Text);
            col5.AddPasswordTextBox(Localizations.NotI18n("Password")).Get(()=> Password);
            
            col5.AddComboBox<int>(Localizations.NotI18n("Dropdown"), new[] {1, 2, 3}, v => (LocalizableString) v.ToString())
                .Get(()=> Number);
            col5.AddComboBoxString(Localizations.NotI18n("Combobox"), new[] {"1", "2", "3"}, allowTyping: true)
                .Get(()=>Text);
            col5.AddRadioButtons<string>(Localizations.NotI18n("Radio buttons"), new[] {"Radio 1", "Radio 2", "Radio 3"}, v => (LocalizableString)v)
                .Get(()=>Radio);
            var tmp = col5.AddTable();
            tmp.AddColumn(ColumnWidth.ControlMargin).AddLabel(Localizations.NotI18n("Checkboxes"), 0, false);
            tmp.AddColumn(ColumnWidth.SizeToContent).AddCheckBox(Localizations.NotI18n("Checkbox 1"))
                .Get(()=> Bool);
            tmp.AddSpacing();
            tmp.AddColumn(ColumnWidth.SizeToContent).AddCheckBox(Localizations.NotI18n("Checkbox 2"))
                .Get(()=> Bool == false);

            col5.AddNumericUpDown(Localizations.NotI18n("Numeric picker"))
                .Get(()=> Number);
            col5.AddFormControl<System.DateTime>(Localizations.NotI18n("Datetime picker"),
                    new DateTimeEditController(Eto.Forms.DateTimePickerMode.DateTime, DateFormat.ShortDate, TimeFormat.ShortTime, true))
                .Get(()=> DateTime);

            col5.AddToggle(Localizations.NotI18n("Toggle"))
                .Get(()=> ToggleBool);

            disabled.AddSpacing();

            var col6 = disabled.AddColumn(ColumnWidth.Absolute(150));
            col6.AddButton(Localizations.NotI18n("Button"), () => { }).Enabled(false);
            // Its single menu item has an empty caption and an empty action, and the whole button
            // is disabled.
            col6.AddButton(Localizations.NotI18n("Segmented Button"), () => { })
                .WithMenuItems(new MenuItemModel[] { new ActionMenuItemModel("", () => { }) })
                .Enabled(false);
            col6.AddGroupBox(Localizations.NotI18n("List of checkboxes")).AddCheckedListBox(Localizations.NotI18n("CheckedListBox"), new[] { "One", "Two", "Three" })
                .ShowLabel(false).Height(75)
                .Get(()=> ListOfChoices).Editable(false);
            col6.AddMultilineTextBox(Localizations.NotI18n("Multiline textbox"), 3).ShowLabel(false)
                .Get(()=> MultiLineText);
        }
    }
}
