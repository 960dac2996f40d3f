/*
 * Builds an 800-wide demo form in which each built-in control demo fills its own tab page. The
 * constructor creates one demo object per control, passes dialog services to the demos that take
 * them, and keeps the injected part providers. When CollectControls runs, it creates a new
 * TabControlSpec. Each demo fills a page of it, then each provider adds one more page, and the
 * finished tab control is added to the group. The form's buttons are OK, Cancel and a disabled
 * Refresh button.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    
    /// <summary>
    /// A form spec whose content is one tab control. Its Title, HelpPageName and Width overrides
    /// return fixed values.
    /// </summary>
    public class UIFrameworkControlsDemo : DefaultFormSpec
    {
        /// <summary>
        /// The constructor stores this sequence as given, so its contents at the moment
        /// CollectControls enumerates it decide which extra tabs appear. Each provider contributes
        /// one page, after the built-in ones.
        /// </summary>
        private readonly IEnumerable<IUIFrameworkControlsDemoPartProvider> _uiFrameworkControlsDemoPartProviders;

        /// <summary>
        /// Each demo object is created once per form spec, not per CollectControls call. Values a
        /// demo keeps in its own properties therefore survive every rebuild of the tab pages.
        /// </summary>
        private readonly UIFrameworkControlsDemoButton buttonDemo;
        private readonly UIFrameworkControlsDemoCheckBoxList checkBoxList;
        private readonly UIFrameworkControlsDemoComboBox comboBox;
        private readonly UIFrameworkControlsDemoDateTimePicker dateTimePicker;
        private readonly UIFrameworkControlsDemoDirectoryPicker directoryPicker;
        private readonly UIFrameworkControlsDemoGrid grid;
        private readonly UIFrameworkControlsDemoGroupBox groupBox;
        private readonly UIFrameworkControlsDemoSplitContainer splitContainer;
        private readonly UIFrameworkControlsDemoIcon icon;
        private readonly UIFrameworkControlsDemoImage image;
        private readonly UIFrameworkControlsDemoLabel label;
        private readonly UIFrameworkControlsDemoLink link;
        private readonly UIFrameworkControlsDemoMultiLineTextBox multiLineTextBox;
        private readonly UIFrameworkControlsDemoNumericUpDown numericUpDown;
        private readonly UIFrameworkControlsDemoPasswordTextBox passwordTextBox;
        private readonly UIFrameworkControlsDemoPanel panel;
        private readonly UIFrameworkControlsDemoRadioButton radioButton;
        private readonly UIFrameworkControlsDemoSelector selector;
        private readonly UIFrameworkControlsDemoTabControl tabControl;
        private readonly UIFrameworkControlsDemoTable table;
        private readonly UIFrameworkControlsDemoTextBox textBox;
        private readonly UIFrameworkControlsDemoTextBoxAndButton textBoxAndButton;
        private readonly UIFrameworkControlsDemoToggle toggle;
        private readonly UIFrameworkControlsDemoTree tree;
        private readonly UIFrameworkControlsDemoUserControl userControl;

        /// <summary>
        /// dialogs goes to five demos: button, grid, split container, text box and button, and
        /// tree. dialogManager goes only to the table demo. The remaining demos take no arguments.
        /// </summary>
        public UIFrameworkControlsDemo(IDialogs dialogs, IEnumerable<IUIFrameworkControlsDemoPartProvider> uiFrameworkControlsDemoPartProviders, IDialogManager dialogManager)
        {
            _uiFrameworkControlsDemoPartProviders = uiFrameworkControlsDemoPartProviders;

            this.buttonDemo = new UIFrameworkControlsDemoButton(dialogs);
            this.checkBoxList = new UIFrameworkControlsDemoCheckBoxList();
            this.comboBox = new UIFrameworkControlsDemoComboBox();
            this.dateTimePicker = new UIFrameworkControlsDemoDateTimePicker();
            this.directoryPicker = new UIFrameworkControlsDemoDirectoryPicker();
            this.grid = new UIFrameworkControlsDemoGrid(dialogs);
            this.groupBox = new UIFrameworkControlsDemoGroupBox();
            this.splitContainer = new UIFrameworkControlsDemoSplitContainer(dialogs);
            this.icon = new UIFrameworkControlsDemoIcon();
            this.image = new UIFrameworkControlsDemoImage();
            this.label = new UIFrameworkControlsDemoLabel();
            this.link = new UIFrameworkControlsDemoLink();
            this.multiLineTextBox = new UIFrameworkControlsDemoMultiLineTextBox();
            this.numericUpDown = new UIFrameworkControlsDemoNumericUpDown();
            this.passwordTextBox = new UIFrameworkControlsDemoPasswordTextBox();
            this.panel = new UIFrameworkControlsDemoPanel();
            this.radioButton = new UIFrameworkControlsDemoRadioButton();
            this.selector = new UIFrameworkControlsDemoSelector();
            this.tabControl = new UIFrameworkControlsDemoTabControl();
            this.table = new UIFrameworkControlsDemoTable(dialogManager);
            this.textBox = new UIFrameworkControlsDemoTextBox();
            this.textBoxAndButton = new UIFrameworkControlsDemoTextBoxAndButton(dialogs);
            this.toggle = new UIFrameworkControlsDemoToggle();
            this.tree = new UIFrameworkControlsDemoTree(dialogs);
            this.userControl = new UIFrameworkControlsDemoUserControl();
        }

        public override string Title
        {
            get { return Localizations.NotI18n("UIFramework Controls Demo"); }
        }

        public override string HelpPageName
        {
            get
            {
                return "dialogs";
            }
        }

        /// <summary>
        /// A fixed width of 800, independent of how many tab pages are added.
        /// </summary>
        public override int Width => 800;

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // The action body is empty and the button is created disabled, so it shows in the
            // button row but cannot do anything.
            yield return new ActionButton(Localizations.NotI18n("Refresh"), () =>
            {
            }).Enabled(false);
            // OK is enabled but not the default button.
            yield return new OkButton(enabled: true, isDefault: false);
            yield return new CancelButton(enabled: true);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // This local has the same name as the tabControl field, so inside this method the bare
            // name means the new spec and the field must be reached through this.
            var tabControl = new TabControlSpec();

            // Each call creates a page captioned with the control's name and lets the matching
            // demo object add its controls to that page.
            buttonDemo.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Button"), false));
            checkBoxList.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("CheckBoxList"), false));
            comboBox.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("ComboBox"), false));
            dateTimePicker.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("DateTimePicker"), false));
            directoryPicker.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("DirectoryPicker"), false));
            grid.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Grid"), false));
            groupBox.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("GroupBox"), false));
            icon.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Icon"), false));
            image.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Image"), false));
            label.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Label"), false));
            link.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Link"), false));
            multiLineTextBox.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("MultilineTextBox"), false));
            numericUpDown.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("NumericUpDown"), false));
            passwordTextBox.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("PasswordTextBox"), false));
            panel.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Panel"), false));
            radioButton.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("RadioButton"), false));
            selector.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Selector"), false));
            splitContainer.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("SplitContainer"), false));
            // this. selects the TabControl demo field. Without it, the name would resolve to the
            // local TabControlSpec declared above.
            this.tabControl.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("TabControl"), false));
            table.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Table"), false));
            textBox.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("TextBox"), false));
            textBoxAndButton.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("TextBoxAndButton"), false));
            toggle.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Toggle"), false));
            tree.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("Tree"), false));
            userControl.CollectControls(tabControl.AddTabPage(Localizations.NotI18n("UserControl"), false));

            // Provider pages are added after all built-in pages and take their caption from
            // part.Name.
            foreach (var part in _uiFrameworkControlsDemoPartProviders)
            {
                var page = tabControl.AddTabPage(part.Name, false);

                // Each provider receives its own page and fills it the same way the built-in demos
                // fill theirs.
                part.CollectControls(page);
            }

            // Runs after every page, including the provider pages, has been added, so
            // SortPagesByCaption is applied to the full set rather than only the built-in pages.
            tabControl.EnableFastFormLoad(582).SortPagesByCaption();

            // Everything above only builds the spec. Nothing is placed in the form until the tab
            // control is added to the group's elements.
            grp.Elements.Add(tabControl);
        }
    }
}
