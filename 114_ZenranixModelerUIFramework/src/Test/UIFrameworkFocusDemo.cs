/*
 * A demo dialog that builds its buttons and controls through the UIFramework spec API and binds
 * each control to a field of this form with Get/Set lambdas. CollectControls and GetButtons read
 * the current field values as they run, so showOptionalControls, flipControls and text decide
 * which controls and buttons exist, and in what order, each time the contents are built, for
 * example after the Refresh button calls RebuildContents. The Focus Util tabs move focus into
 * other tabs by handing either a grid item or a tag string to the parent window's FocusElement.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    class UIFrameworkFocusDemo : DefaultFormSpec
    {
        public override string Title => Localizations.NotI18n("UIFramework Focus Demo");

        public override string HelpPageName => "dialogs";

        private readonly IDialogs dialogs;
        /// <summary>
        /// Static, so the editable choice is shared by every instance of this demo and persists
        /// after the dialog closes.
        /// </summary>
        private static bool textBoxEditable = true;

        private bool showOptionalControls = true;
        private bool flipControls;
        private string textWithInitialValue = "Initial text here";
        private string text;
        private string optionalText;
        private string tableColumn2Text;
        private string groupBoxTableColumnText;
        private string focusedTextboxText;
        private string unFocusedTextboxText;
        /// <summary>
        /// Holds three items, which the Grid tab displays; the Focus-Menu button relies on index 1
        /// existing.
        /// </summary>
        private readonly List<UIFrameworkControlsDemoGrid.DemoGridItem> gridItems = UIFrameworkControlsDemoGrid.CreateGridItems(3, 0, false, false, false);
        private readonly UIFrameworkControlsDemoGrid demoGrid;

        public UIFrameworkFocusDemo(IDialogs dialogs)
        {
            this.dialogs = dialogs;
            demoGrid = new UIFrameworkControlsDemoGrid(dialogs);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // This is an exact string comparison against the value typed in the conditional text
            // box. The field stays null until the user types something.
            if (text == "Button")
            {
                yield return new ActionButton(Localizations.NotI18n("New Button"), () => dialogs.Info("New Button is clicked!"));
            }
            // RebuildContents is passed as a method group, so each click rebuilds the form from
            // the current field values.
            yield return new ActionButton(Localizations.NotI18n("Refresh"), form.RebuildContents);
            yield return new ActionButton(Localizations.NotI18n("Default"), () => dialogs.Info("The default button should be focused when the dialog is opened.Also, it will not close the dialog, and should be left - aligned on macOS, whereas the ‘Close’ button should be right - aligned."), isDefault: true);
            yield return new OkButton();
            yield return new CloseButton();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel(Localizations.NotI18n("This is a regular label."));

            // The Editable argument is the flag's value at build time, not a lambda, so ticking
            // the checkbox below changes editability only when the controls are rebuilt.
            grp.AddTextBox(Localizations.NotI18n("Focused TextBox with initial value"), 256)
                .Get(() => textWithInitialValue)
                .Set(v => textWithInitialValue = v)
                .Focused()
                .Editable(textBoxEditable);
            grp.AddCheckBox(Localizations.NotI18n("Editable?"))
                .Get(() => textBoxEditable)
                .Set(editable => textBoxEditable = editable);
            // This only changes the bound field. The text box shows the new value through its Get
            // lambda.
            grp.AddButton(Localizations.NotI18n("Change text programmatically"), () => textWithInitialValue += ".");

            grp.AddRadioButtonsBool(Localizations.NotI18n("Show optional controls"))
                .Get(() => showOptionalControls)
                .Set(v => showOptionalControls = v)
                .Editable(true);

            grp.AddRadioButtonsBool(Localizations.NotI18n("Flip controls"))
                .Get(() => flipControls)
                .Set(b => flipControls = b)
                .Editable(true);

            if (showOptionalControls)
            {
                var optionalGroupBox = grp.AddGroupBox(Localizations.NotI18n("Optional controls"));
                optionalGroupBox.AddLabel(Localizations.NotI18n("Optional Label"));
                optionalGroupBox.AddTextBox(Localizations.NotI18n("Optional TextBox"))
                    .Get(() => optionalText)
                    .Set(v => optionalText = v);

                var table = optionalGroupBox.AddTable(0);

                var leftColumn = table.AddColumn();
                // flipControls swaps the two columns. When it is false, the button goes in the
                // left column and the text box in the right; when it is true, the reverse.
                var rightColumn = table.AddColumn();

                (flipControls ? leftColumn : rightColumn).AddTextBox(Localizations.NotI18n("TextBox in a GroupBox in a Table"))
                    .Get(() => groupBoxTableColumnText)
                    .Set(v => groupBoxTableColumnText = v);
                (flipControls ? rightColumn : leftColumn).AddButton(Localizations.NotI18n("Button in a GroupBox in a Table"), () => dialogs.Info("Button in a GroupBox in a Table Clicked!"));
            }

            // Both branches add the same three controls, one heading label, one text box bound to
            // text and one plain label, and differ only in their order. That text box feeds the
            // check in GetButtons.
            if (!flipControls)
            {
                grp.AddLabel(Localizations.NotI18n("Large conditional label")).FontSize(FontSize.Heading);
                grp.AddTextBox(Localizations.NotI18n("Enter 'Button' to add a new button"), 256)
                .Get(() => text)
                .Set(v => text = v);
                grp.AddLabel(Localizations.NotI18n("Second conditional label"));
            }
            else
            {
                grp.AddLabel(Localizations.NotI18n("Second conditional label"));
                grp.AddLabel(Localizations.NotI18n("Large conditional label")).FontSize(FontSize.Heading);
                grp.AddTextBox(Localizations.NotI18n("Enter 'Button' to add a new button"), 256)
                .Get(() => text)
                .Set(v => text = v);
            }

            TableSpec tableSpec = grp.AddTable(0);
            ColumnSpec column1 = tableSpec.AddColumn();
            column1.AddLabel(Localizations.NotI18n("Table Column1"));
            ColumnSpec column2 = tableSpec.AddColumn();
            column2.AddTextBox(Localizations.NotI18n("Table Column2"))
                .Get(() => tableColumn2Text)
                .Set(v => tableColumn2Text = v);

            grp.AddButton(Localizations.NotI18n("This is a button"), () => dialogs.Info("Button pressed"));

            GroupBoxSpec groupBox = grp.AddGroupBox(Localizations.NotI18n("Focus Util"));

            TabControlSpec tabControl = groupBox.AddTabControl();
            TabPageSpec tab1 = tabControl.AddTabPage(Localizations.NotI18n("Focus-Menu"));
            TabPageSpec tab2 = tabControl.AddTabPage(Localizations.NotI18n("TextBox"));
            TabPageSpec tab3 = tabControl.AddTabPage(Localizations.NotI18n("Grid"));
            TabPageSpec tab4 = tabControl.AddTabPage(Localizations.NotI18n("Tab4"));

            tab1.AddLabel(Localizations.NotI18n("Focus-Menu"));
            // The lambda runs on click, after the form's controls exist, and passes the grid item
            // object itself as the focus target.
            tab1.AddButton(Localizations.NotI18n("Focus second row in grid tab"), () => FocusElement(tabControl, gridItems[1]));
            // This string must match the Tag given to the text box in the TextBox tab.
            tab1.AddButton(Localizations.NotI18n("Focus textbox in textbox tab"), () => FocusElement(tabControl, "FocusedTextBox"));

            tab2.AddLabel("TextBox Tab");
            tab2.AddTextBox(Localizations.NotI18n("Un-Focused TextBox"))
                .Get(() => unFocusedTextboxText)
                .Set(v => unFocusedTextboxText = v);
            tab2.AddTextBox(Localizations.NotI18n("Focused TextBox"))
                .Get(() => focusedTextboxText)
                .Set(v => focusedTextboxText = v)
                .Tag("FocusedTextBox");

            // The grid reads the same gridItems list that the Focus-Menu button indexes, and it is
            // set up through the shared demoGrid instance.
            tab3.AddGrid(Localizations.NotI18n("Grid"), () => gridItems, config => demoGrid.InitGrid(config, false), height: 100)
                .Resizable(true);

            tab4.AddLabel(Localizations.NotI18n("Tab-4"));
        }
        /// <summary>
        /// Focus is requested through the window that contains the tab control. If no control has
        /// been cached yet, or the parent is not an IUIFrameworkControl, the null-conditional chain
        /// makes the call do nothing.
        /// </summary>
        private void FocusElement(TabControlSpec tabControl, object elementToFocus)
        {
            var window = tabControl.CachedControl?.ParentWindow  as IUIFrameworkControl;
            window?.FocusElement(elementToFocus);
        }
    }
}
