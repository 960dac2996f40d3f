/*
 * Builds a resizable dialog that shows the Modeler controls on separate tabs: action buttons,
 * toggles, toolbars, radio buttons, notification bars, and a text editor box on macOS only. The
 * constructor sets window properties and then calls CreateContent, which calls each tab builder in
 * a fixed order. Each tab binds its controls to a small view model set as a DataContext: the
 * action button tab sets it on the dialog itself, while the toggle and toolbar tabs set it on
 * their own TabPage. The toolbar builders store the view models they create in the shared
 * toolBarViewModel so that the settings controls can bind to them. Two PropertyChanged
 * subscriptions made while building the toolbars are removed again in Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.RadioButtons;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Controls.ToggleControl;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using static System.Runtime.InteropServices.RuntimeInformation;
using OSPlatformType = System.Runtime.InteropServices.OSPlatform;

namespace Zenranix.Modeler.Controls.Demo
{
    /// <summary>
    /// Dialog that holds every demo tab, plus the view models and event handlers that connect the
    /// demo controls to each other.
    /// </summary>
    public class ControlsDemo : DialogBase
    {
        /// <summary>
        /// Padding and spacing used by every layout in the dialog; the notification bar and radio
        /// button tabs use twice this value as their spacing.
        /// </summary>
        private const int MARGIN = 8;
        /// <summary>
        /// Dialog service used by the toolbar button callbacks to show their info messages.
        /// </summary>
        private readonly IDialogs dialogs;
        /// <summary>
        /// Action button whose IsDefaultValue and Text are bound to ActionButtonDemoViewModel on
        /// the first tab.
        /// </summary>
        private ActionButton actionButton;
        /// <summary>
        /// Image action button on the first tab, bound to its own ImageActionButtonDemoViewModel
        /// instead of the dialog's DataContext.
        /// </summary>
        private ImageActionButton imageActionButton;
        
        /// <summary>
        /// Field initializers cannot use instance members, so the command points at the static
        /// ShowMessage; all three ActionButtons on the first tab share this one command.
        /// </summary>
        private readonly RelayCommand relayCommand = new RelayCommand(ShowMessage);
        /// <summary>
        /// Set by CreateToggleTabPage and used as that tab's DataContext.
        /// </summary>
        private ToggleDemoViewModel toggleViewModel;
        private CheckBox checkBox;
        /// <summary>
        /// Created at the start of CreateToolBarTabPage, before any toolbar builder writes its
        /// child view models into it.
        /// </summary>
        private ToolBarDemoDialogViewModel toolBarViewModel;
        /// <summary>
        /// Set by CreateToolBar; read by OnComboBoxVmPropertyChanged and unsubscribed in Dispose.
        /// </summary>
        private ComboBoxViewModel comboBoxViewModel;
        /// <summary>
        /// Label in the same toolbar that mirrors the combo box selection.
        /// </summary>
        private LabelViewModel labelViewModel;

        /// <summary>
        /// The controls are built in the constructor, so all fields that Dispose reads are set once
        /// construction completes.
        /// </summary>
        public ControlsDemo(IDialogs dialogs)
        {
            this.dialogs = dialogs;
            Title = "Controls Demo";
            Style = "WindowDefaultStyle";
            Resizable = true;
            AutoSize = true;
            CreateContent();
        }

        /// <summary>
        /// Reports that this dialog may own other windows.
        /// </summary>
        public override bool CanBeOwner
            => true;

        /// <summary>
        /// Opening this dialog sends no analytics event.
        /// </summary>
        public override bool SendAnalyticsEventOnOpen => false;

        #region Action button Test page

        /// <summary>
        /// Assigns the dialog's own DataContext, so the default-value checkbox and actionButton
        /// bind to ActionButtonDemoViewModel through inheritance. Tabs that set their own
        /// DataContext override it for their contents.
        /// </summary>
        private TabPage CreateActionButtonTabPage()
        {
            DataContext = new ActionButtonDemoViewModel();

            var stackLayout = new StackLayout
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Padding = new Padding(MARGIN),
                Spacing = MARGIN
            };

            // Two fixed buttons: one enabled and one disabled, so both states appear side by side.
            // Both run relayCommand.
            stackLayout.Items.Add(new ActionButton(relayCommand) { Text = "The brown fox jumps over the lazy dog" });
            stackLayout.Items.Add(new ActionButton(relayCommand) { Text = "The brown fox jumps over the lazy dog", Enabled = false });

            checkBox = new CheckBox { Text = "Is default value" };
            // Two-way binding: checking the box sets DefaultValue, which also raises a change
            // notification for ButtonText.
            checkBox.CheckedBinding.BindDataContext<ActionButtonDemoViewModel>(vm => vm.DefaultValue, DualBindingMode.TwoWay);

            stackLayout.Items.Add(checkBox);

            actionButton = new ActionButton(relayCommand);
            // Binds IsDefaultValue to the same DefaultValue as the checkbox, so the checkbox and
            // the button's default-value state follow each other.
            actionButton.BindDataContext<ActionButton, ActionButtonDemoViewModel, bool>(b => b.IsDefaultValue, vm => vm.DefaultValue, DualBindingMode.TwoWay);
            // The text follows the computed ButtonText. For example, checking the box makes
            // DefaultValue true, and the button then reads "Default Value"; unchecking it gives
            // "Custom Value".
            actionButton.BindDataContext<ActionButton, ActionButtonDemoViewModel, string>(b => b.Text, vm => vm.ButtonText, DualBindingMode.TwoWay);

            stackLayout.Items.Add(actionButton);

            // One view model shared by the disable checkbox and the image button, set explicitly
            // on both so it overrides the dialog's DataContext.
            var vm = new ImageActionButtonDemoViewModel();

            var disableCheckBox = new CheckBox
            {
                Text = "Disable me!",
                DataContext = vm
            };

            // IsDisabled is the inverse of Enabled. Checking the box calls Enabled = false, and
            // the binding below then disables the image button.
            disableCheckBox.CheckedBinding.BindDataContext<ImageActionButtonDemoViewModel>(
                vm => vm.IsDisabled,
                DualBindingMode.TwoWay
            );

            // SelectImageCommand builds a new command on each read. It is read once here, so the
            // button keeps that single instance.
            imageActionButton = new ImageActionButton(vm.SelectImageCommand)
            {
                DataContext = vm
            };

            imageActionButton.BindDataContext<ImageActionButton, ImageActionButtonDemoViewModel, string>(
                b => b.Text,
                vm => vm.ButtonText,
                DualBindingMode.TwoWay);

            imageActionButton.BindDataContext<ImageActionButton, ImageActionButtonDemoViewModel, bool>(
                b => b.Enabled,
                vm => vm.Enabled,
                DualBindingMode.TwoWay);

            // Shows the image loaded by SelectImage; the property is cleared to null when the file
            // dialog is cancelled.
            imageActionButton.BindDataContext<ImageActionButton, ImageActionButtonDemoViewModel, Image>(
                b => b.PreviewImage,
                vm => vm.PreviewImage,
                DualBindingMode.TwoWay);

            stackLayout.Items.Add(disableCheckBox);
            stackLayout.Items.Add(imageActionButton);

            return new TabPage(stackLayout) { Text = "Action Button" };
        }

        /// <summary>
        /// Static because relayCommand's field initializer needs it. That is also why it reaches
        /// the dialog service through DialogsServiceLocator instead of the injected dialogs field.
        /// </summary>
        private static void ShowMessage()
        {
            DialogsServiceLocator.ObsoleteInstance.Info((LocalizableString)"Action initiated");
        }

        #endregion

        /// <summary>
        /// Tab order in the dialog follows the order of the Add calls. The outer stack is fixed at
        /// 800 wide so that AutoSize sizes the dialog around it.
        /// </summary>
        private void CreateContent()
        {
            var tabControl = new TabControl();
            tabControl.Pages.Add(CreateActionButtonTabPage());
            tabControl.Pages.Add(CreateToggleTabPage());
            tabControl.Pages.Add(CreateToolBarTabPage());
            tabControl.Pages.Add(CreateRadioButtonTabPage());
            tabControl.Pages.Add(CreateNotificationBarTabPage());

            // Runtime OS check: on any platform other than macOS, the TextEditorTextBox tab is not
            // added.
            if (IsOSPlatform(OSPlatformType.OSX))
            {
                tabControl.Pages.Add(CreateTextEditorTextBoxTabPage());
            }
            
            var stackLayout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Width = 800
            };

            stackLayout.Items.Add(tabControl);
            // The close button is wrapped in a StackLayoutItem so it aligns right while the tab
            // control stretches.
            stackLayout.Items.Add(new StackLayoutItem(CreateCloseButton(), HorizontalAlignment.Right));

            Content = stackLayout;
        }

        /// <summary>
        /// The command ignores its sender and arguments and closes the dialog.
        /// </summary>
        private Button CreateCloseButton()
            => new Button { Text = "Close", Command = new Command((_, _) => Close())};

        private TabPage CreateTextEditorTextBoxTabPage()
        {
            // UpdateErrors is given an empty delegate, so any error updates the editor reports are
            // dropped.
            var tabPage = new TabPage(
                new TextEditorTextBox { Text = "Test text area", UpdateErrors = _ => { } });

            tabPage.Text = "TextEditorTextBox";
            return tabPage;
        }

        /// <summary>
        /// Shows one bar for each of five NotificationBarType values, top to bottom in the listed
        /// order.
        /// </summary>
        private static TabPage CreateNotificationBarTabPage()
        {
            var tabPage = new TabPage(
                new StackLayout
                {
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    Padding = new Padding(MARGIN),
                    Spacing = 2 * MARGIN,
                    Items =
                    {
                        new NotificationBar.NotificationBar(CreateNotificationBarViewModel(NotificationBarType.Warning)),
                        new NotificationBar.NotificationBar(CreateNotificationBarViewModel(NotificationBarType.Info)),
                        new NotificationBar.NotificationBar(CreateNotificationBarViewModel(NotificationBarType.Success)),
                        new NotificationBar.NotificationBar(CreateNotificationBarViewModel(NotificationBarType.Danger)),
                        new NotificationBar.NotificationBar(CreateNotificationBarViewModel(NotificationBarType.Neutral)),
                    }
                });

            tabPage.Text = "Notification Bar";
            return tabPage;
        }

        /// <summary>
        /// The message is the enum value's name, for example "Warning" for
        /// NotificationBarType.Warning. NotI18n wraps these literal strings as LocalizableString
        /// values. Every bar gets the same lock icon, a button that opens an Eto message box, and a
        /// close button.
        /// </summary>
        private static NotificationBarViewModel CreateNotificationBarViewModel(NotificationBarType notificationBarType)
        {
            return
                new NotificationBarViewModel
                {
                    NotificationBarType = notificationBarType,
                    Message = Localizations.NotI18n($"{notificationBarType}"),
                    Icon = EtoIcons.ReadOnlyLock,
                    ButtonText = Localizations.NotI18n("Button"),
                    ButtonCommand = new Command((_, _) => MessageBox.Show("Test Notification Bar", MessageBoxType.Information)),
                    HasCloseButton = true
                };
        }

        /// <summary>
        /// Stacks the text group box above the icon group box.
        /// </summary>
        private TabPage CreateRadioButtonTabPage()
        {
            var tabPage = new TabPage(
                new StackLayout
                {
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    Padding = new Padding(MARGIN),
                    Spacing = 2 * MARGIN,
                    Items =
                    {
                        CreateGroupboxWithTextRadioButtons(),
                        CreateGroupboxWithIconRadioButtons()
                    }
                });

            tabPage.Text = "RadioButton";
            return tabPage;
        }

        /// <summary>
        /// Fills a 2x4 table. Row i shows the name of HorizontalAlignment value i in column 0, and
        /// in column 1 a radio group aligned with that value. The group is built with index i, so
        /// each row has a different checked and disabled button. Only row 3 shows descriptions.
        /// </summary>
        private static GroupBox CreateGroupboxWithTextRadioButtons()
        {
            var tableLayout = new TableLayout(2, 4)
            {
                Padding = new Padding(MARGIN),
                Spacing = new Size(MARGIN, MARGIN)
            };

            for (var i = 0; i < 4; i++)
            {
                var index = (HorizontalAlignment)i;
                var showDescriptionIndex = i == 3;

                // The item is created with expand set to false, so the group keeps its natural
                // width and the alignment value decides where it sits in the cell.
                var stackLayout = new StackLayout(new StackLayoutItem(
                    CreateTextRadioButtonGroup(i, showDescriptionIndex), false)
                {
                    HorizontalAlignment = index
                });

                // The enum name, shown as plain text in the first column.
                tableLayout.Add($"{index}", 0, i);
                tableLayout.Add(stackLayout, 1, i);
            }

            return new GroupBox { Text = "Radio buttons with text", Content = tableLayout };
        }

        /// <summary>
        /// Same layout as the text version, but rows are built with CreateIconRadioButtonGroup.
        /// </summary>
        private static GroupBox CreateGroupboxWithIconRadioButtons()
        {
            var tableLayout = new TableLayout(2, 4)
            {
                Padding = new Padding(MARGIN),
                Spacing = new Size(MARGIN, MARGIN)
            };

            for (var i = 0; i < 4; i++)
            {
                var index = (HorizontalAlignment)i;
                var showDescriptionIndex = i == 3;

                var stackLayout = new StackLayout(new StackLayoutItem(
                    CreateIconRadioButtonGroup(i, showDescriptionIndex), false)
                {
                    HorizontalAlignment = index
                });

                tableLayout.Add($"{index}", 0, i);
                tableLayout.Add(stackLayout, 1, i);
            }

            return new GroupBox { Text = "Radio buttons with icons", Content = tableLayout };
        }

        /// <summary>
        /// In a group built with index, button index is checked and button (index - 1) mod 4 is
        /// disabled. For example, index 0 checks Red and disables White; index 2 checks Blue and
        /// disables Green.
        /// </summary>
        private static RadioButtonGroup CreateTextRadioButtonGroup(int index, bool showDescription)
        {
            var labels = new[]
            {
                Localizations.NotI18n("Red"),
                Localizations.NotI18n("Green"),
                Localizations.NotI18n("Blue"),
                Localizations.NotI18n("White")
            };

            var vm = new RadioButtonGroupViewModel(RadioButtonKind.Text);

            for (var i = 0; i < labels.Length; i++)
            {
                // With descriptions turned on, the first button gets "First" and the last gets
                // "Last"; every other button, and every button when descriptions are off, gets
                // null.
                var description = showDescription ? i == 0 ? "First" : i == labels.Length - 1 ? "Last" : null : null;
                // Button i is disabled when (i + 1) % 4 equals index; the modulo wraps the last
                // button around so that it precedes index 0.
                vm.AddButton(null, labels[i], null, index == i, (LocalizableString)description).Enabled = index != (i + 1) % labels.Length;
            }

            return new RadioButtonGroup(vm);
        }

        /// <summary>
        /// Icon version of CreateTextRadioButtonGroup with the same checked and disabled pattern.
        /// Each tuple gives the selected image and the hover image for one button.
        /// </summary>
        private static RadioButtonGroup CreateIconRadioButtonGroup(int index, bool showDescription)
        {
            var images = new[]
            {
                (Selected: EtoIcons.CheckBoxEmpty, Hover: EtoIcons.CheckBox),
                (Selected: EtoIcons.Clear, Hover: EtoIcons.Critical),
                (Selected: EtoIcons.EventContinue, Hover: EtoIcons.EventBreak),
                (Selected: EtoIcons.DoNothing, Hover: EtoIcons.DivContainer)
            };

            var vm = new RadioButtonGroupViewModel(RadioButtonKind.Icon);

            for (var i = 0; i < images.Length; i++)
            {
                var description = showDescription ? i == 0 ? "First" : i == images.Length - 1 ? "Last" : null : null;
                // Enabled uses the same wrap-around rule as the text group. For example, index 1
                // checks the Clear button and disables the CheckBoxEmpty button.
                vm.AddButton(null, images[i].Selected, images[i].Hover, null, index == i, (LocalizableString)description).Enabled = index != (i + 1) % images.Length;
            }

            return new RadioButtonGroup(vm);
        }
        
        /// <summary>
        /// Builds two group boxes. The first links two toggles through ToggleDemoViewModel; the
        /// second has two toggles whose Enabled state follows a checkbox. Their bindings only
        /// resolve because the TabPage's DataContext is set to toggleViewModel below.
        /// </summary>
        private TabPage CreateToggleTabPage()
        {
            toggleViewModel = new ToggleDemoViewModel();
            
            var tableLayout = new TableLayout(2, 3)
            {
                Spacing = new Size(MARGIN, MARGIN)
            };

            // Demonstrate that both toggles react to each other's changes...
            tableLayout.Add("Toggle", 0, 0);

            var toggle1 = new Toggle();
            // Two-way: changing this toggle changes Toggle1, and the view model then flips Toggle2
            // to the opposite value.
            toggle1.OnBinding.BindDataContext<ToggleDemoViewModel>(vm => vm.Toggle1, DualBindingMode.TwoWay);
            tableLayout.Add(toggle1, 1, 0);
            
            tableLayout.Add("Inverted toggle", 0, 1);

            var toggle2 = new Toggle();
            // Toggle2 starts true, so this toggle starts On while toggle1 starts off.
            toggle2.OnBinding.BindDataContext<ToggleDemoViewModel>(vm => vm.Toggle2, DualBindingMode.TwoWay);
            tableLayout.Add(toggle2, 1, 1);

            var stackLayout = new StackLayout
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Padding = new Padding(MARGIN),
                Spacing = MARGIN
            };
            
            stackLayout.Items.Add(tableLayout);
            stackLayout.Items.Add(
                "The state of the toggles is linked to verify that the 'On' binding works.");

            // Demonstrate how to disable the toggle...
            var tableLayout2 = new TableLayout(2, 4)
            {
                Spacing = new Size(MARGIN, MARGIN)
            };

            tableLayout2.Add("Toggle", 0, 0);
            var toggle3 = new Toggle();
            // One-way binding, so the toggle's Enabled state follows ToggleEnabled and never
            // writes back.
            toggle3.BindDataContext<Toggle, ToggleDemoViewModel, bool>(t => t.Enabled, vm => vm.ToggleEnabled, DualBindingMode.OneWay);
            tableLayout2.Add(toggle3, 1, 0);
            
            tableLayout2.Add("Inverted toggle", 0, 1);

            // Starts On to show the disabled look in the On state; its On value is not bound.
            var toggle4 = new Toggle { On = true };
            toggle4.BindDataContext<Toggle, ToggleDemoViewModel, bool>(t => t.Enabled, vm => vm.ToggleEnabled, DualBindingMode.OneWay);
            tableLayout2.Add(toggle4, 1, 1);

            tableLayout2.Add("Disabled", 0, 2);

            var checkBoxState = new CheckBox();
            // Two-way: checking the box sets CheckBoxState, which sets ToggleEnabled to the
            // opposite value and disables toggle3 and toggle4. The box starts checked, so both
            // toggles start disabled.
            checkBoxState.CheckedBinding.BindDataContext<ToggleDemoViewModel>(vm => vm.CheckBoxState, DualBindingMode.TwoWay);
            tableLayout2.Add(checkBoxState, 1, 2);
            
            var stackLayout2 = new StackLayout
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Padding = new Padding(MARGIN),
                Spacing = MARGIN
            };
            
            stackLayout2.Items.Add(tableLayout2);
            stackLayout2.Items.Add(
                "Clear the checkbox to verify that the 'Enabled' binding works.");

            // Both group boxes inherit the TabPage's DataContext, which is where every binding on
            // this tab gets toggleViewModel.
            var tabPage = new TabPage(
                new StackLayout(
                    new GroupBox { Text = "Enabled", Content = stackLayout },
                    new GroupBox { Text = "Disabled", Content = stackLayout2 })
                {
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    Padding = new Padding(MARGIN),
                    Spacing = MARGIN
                })
            {
                Text = "Toggle",
                DataContext = toggleViewModel
            };

            return tabPage;
        }

        /// <summary>
        /// toolBarViewModel must exist before the group builders run, because CreateToolBar and
        /// CreateToolbarWithSearchBox store their child view models in
        /// toolBarViewModel.ToolBarViewModel. Setting it as the page's DataContext lets the
        /// settings tables bind through those child view models.
        /// </summary>
        private TabPage CreateToolBarTabPage()
        {
            toolBarViewModel = new ToolBarDemoDialogViewModel();

            var tabPage = new TabPage(
                new StackLayout
                {
                    Padding = new Padding(MARGIN),
                    Spacing = MARGIN,
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    Items =
                    { 
                        CreateToolBarGroup(),
                        CreateToolBarWithSearchBoxGroup(),
                        CreateToolBarWithCenterAlignmentGroup(),
                        CreateToolBarWithRadioButtonGroup()
                    }
                })
            {
                Text = "ToolBar",
                DataContext = toolBarViewModel
            };
            
            return tabPage;
        }

        /// <summary>
        /// Stacks the main toolbar, a toolbar with a disabled button, and the label-text setting.
        /// </summary>
        private GroupBox CreateToolBarGroup()
        {
            var layout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
            };

            layout.Items.Add(CreateToolBar());
            layout.Items.Add(CreateToolBarWithDisabledControls());
            layout.Items.Add(CreateToolBarSettings());

            return new GroupBox
            {
                Text = "Toolbar with common controls",
                Content = layout,
            };
        }

        /// <summary>
        /// Adds left-aligned items (label, action button, three toggle buttons) and right-aligned
        /// items (view radio group, icon, combo box with a mirror label). The label, icon, view
        /// options and combo box view models are kept so that the settings controls and event
        /// handlers can reach them later.
        /// </summary>
        private Controls.ToolBar.ToolBar CreateToolBar()
        {
            var toolbar = new Controls.ToolBar.ToolBar();

            // Stored so that the "Label text" textbox in CreateToolBarSettings can show this
            // label's text.
            toolBarViewModel.ToolBarViewModel.LabelViewModel = toolbar
                .AddLabel(Localizations.NotI18n("Label"), ToolBarItemAlignment.Left);

            toolbar
                .AddButton(
                    EtoIcons.Action,
                    () => dialogs.Info(Localizations.NotI18n("Toolbar button clicked.")),
                    Localizations.NotI18n("Action"),
                    Localizations.NotI18n("Button tooltip"),
                    ToolBarItemAlignment.Left);

            toolbar
                .AddToggleButton(
                    EtoIcons.Cursor,
                    Localizations.NotI18n("Toggle"),
                    Localizations.NotI18n("Demonstrates a toolbar button that can be toggled between 2 states."));

            toolbar
                .AddToggleButton(
                    EtoIcons.Warning,
                    Localizations.NotI18n("Warning"),
                    Localizations.NotI18n("Toggle button with warning highlight"),
                    true,
                    ToggleButtonHighlightType.Warning);

            toolbar
                .AddToggleButton(
                    EtoIcons.Error,
                    Localizations.NotI18n("Error"),
                    Localizations.NotI18n("Toggle button with error highlight"),
                    true,
                    ToggleButtonHighlightType.Error);

            toolbar.AddLabel(Localizations.NotI18n("View:"), ToolBarItemAlignment.Right);
            // Each of the three view buttons is given ViewChanged as its first argument and added
            // to ViewOptions. Only the Phone button is checked at first.
            var vm = toolbar.AddRadioButtonGroup(RadioButtonKind.Legacy, ToolBarItemAlignment.Right);
            toolBarViewModel.ToolBarViewModel.ViewOptions.Add(vm.AddButton(toolBarViewModel.ToolBarViewModel.ViewChanged, EtoIcons.Phone, (LocalizableString?)null, null, true, null));
            toolBarViewModel.ToolBarViewModel.ViewOptions.Add(vm.AddButton(toolBarViewModel.ToolBarViewModel.ViewChanged, EtoIcons.Tablet, (LocalizableString?)null, null, false, null));
            toolBarViewModel.ToolBarViewModel.ViewOptions.Add(vm.AddButton(toolBarViewModel.ToolBarViewModel.ViewChanged, EtoIcons.Desktop, (LocalizableString?)null, null, false, null));

            toolbar.AddSeparatorIfNecessary(ToolBarItemAlignment.Right);
            // The icon starts as Phone, matching the view button that is checked at first.
            toolBarViewModel.ToolBarViewModel.IconViewModel = toolbar.AddIcon(EtoIcons.Phone, ToolBarItemAlignment.Right);

            toolbar.AddSeparatorIfNecessary(ToolBarItemAlignment.Right);
            var items = new[]
            {
                Localizations.NotI18n("Option 1"),
                Localizations.NotI18n("Option 2"),
                Localizations.NotI18n("Option 3")
            };
            // Starts with "Option 1" selected. The automation id tags the control so UI automation
            // can find it.
            comboBoxViewModel = toolbar
                .AddComboBox(items, items[0], EtoIcons.Enumeration, Localizations.NotI18n("Combobox:"), ToolBarItemAlignment.Right)
                .WithAutomationId("DemoToolbarComboBox");
            
            // The label starts with the current selection, and OnComboBoxVmPropertyChanged keeps
            // it updated; the subscription is removed in Dispose.
            labelViewModel = toolbar.AddLabel(comboBoxViewModel.SelectedValue, ToolBarItemAlignment.Right);
            comboBoxViewModel.PropertyChanged += OnComboBoxVmPropertyChanged;
            
            return toolbar;
        }

        /// <summary>
        /// Toolbar with a single button that is disabled after it is added, to show how a disabled
        /// button's tooltip behaves.
        /// </summary>
        private static Controls.ToolBar.ToolBar CreateToolBarWithDisabledControls()
        {
            var toolbar = new Controls.ToolBar.ToolBar();
            toolbar.AddLabel(Localizations.NotI18n("Disabled Controls:"), ToolBarItemAlignment.Left);
            // Casting null to Action picks the AddButton overload that takes an Action callback,
            // not the one that takes a Command, since a bare null would fit both.
            var button = toolbar.AddButton(EtoIcons.Blank, (Action)null, Localizations.NotI18n("Disabled button with tooltip"), Localizations.NotI18n("Tooltip of a disabled button"));
            button.Enabled = false;

            return toolbar;
        }

        /// <summary>
        /// A one-row table whose textbox displays the main toolbar label's text. It binds through
        /// the page DataContext, toolBarViewModel, so it depends on CreateToolBar having set
        /// LabelViewModel.
        /// </summary>
        private static TableLayout CreateToolBarSettings()
        {
            var layout = new TableLayout(2, 1)
            {
                Padding = new Padding(MARGIN),
                Spacing = new Size(MARGIN, MARGIN)
            };

            // label text
            layout.Add(new Label { Text = "Label text" }, 0, 0);
            var textBox = new TextBox();
            // The forward converter depends on LocalizableString converting to string. The back
            // converter always yields null, but with a OneWay binding typing in the box never
            // reaches the label.
            textBox.BindDataContext<TextBox, ToolBarDemoDialogViewModel, string, LocalizableString>(
                t => t.Text,
                vm => vm.ToolBarViewModel.LabelViewModel.Text,
                localizableString => localizableString,
                _ => (LocalizableString)null,
                DualBindingMode.OneWay);

            layout.Add(textBox, 1, 0);

            return layout;
        }

        /// <summary>
        /// Stacks the search toolbar above the table of settings that bind to it.
        /// </summary>
        private GroupBox CreateToolBarWithSearchBoxGroup()
        {
            var layout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
            };

            layout.Items.Add(CreateToolbarWithSearchBox());
            layout.Items.Add(CreateToolbarWithSearchBoxSettings());

            return new GroupBox
            {
                Text = "Toolbar with a search field",
                Content = layout,
            };
        }

        /// <summary>
        /// Adds a button, a search box and a menu, and stores each view model in
        /// toolBarViewModel.ToolBarViewModel so the settings table can bind to them.
        /// </summary>
        private Controls.ToolBar.ToolBar CreateToolbarWithSearchBox()
        {
            var toolBar = new Controls.ToolBar.ToolBar();

            var buttonCommand = new Command((_, _) => dialogs.Info(Localizations.NotI18n("Toolbar button clicked.")));
            // Uses the Command overload of AddButton, and passes only the tooltip by name.
            toolBarViewModel.ToolBarViewModel.ButtonViewModel = toolBar.AddButton(EtoIcons.Action, buttonCommand, toolTip: Localizations.NotI18n("Search field tooltip"));

            toolBarViewModel.ToolBarViewModel.SearchBoxViewModel = toolBar.AddSearchBox(Localizations.NotI18n("Enter to search"), ToolBarItemAlignment.Left, ThrottlingTimeout.Default).WithAutomationId("DemoSearchBox");
            toolBarViewModel.ToolBarViewModel.MenuViewModel = toolBar.AddMenu(toolBarViewModel.ToolBarViewModel.MenuItems, EtoIcons.ThreeDotsMenu, toolTip: Localizations.NotI18n("SearchBox Menu"));
            // When the menu's Enabled changes, the menu button's visibility is recalculated; the
            // subscription is removed in Dispose.
            toolBarViewModel.ToolBarViewModel.MenuViewModel.PropertyChanged += OnMenuViewModelPropertyChanged;

            // Called once right away so the menu button's visibility is correct before any change
            // event fires.
            toolBarViewModel.ToolBarViewModel.UpdateMenuButtonVisibility();

            return toolBar;
        }

        /// <summary>
        /// Five rows bound through the page DataContext to the search toolbar's view models:
        /// placeholder text, current search text, and flags for the menu and the button.
        /// </summary>
        private static TableLayout CreateToolbarWithSearchBoxSettings()
        {
            var layout = new TableLayout(2, 5)
            {
                Padding = new Padding(MARGIN),
                Spacing = new Size(MARGIN, MARGIN)
            };

            // search box placeholder
            layout.Add("Placeholder text", 0, 0);
            var placeholderTextBox = new TextBox();
            // One-way with a back converter that yields null, like the label-text box: the textbox
            // shows the placeholder but edits do not change it.
            placeholderTextBox.BindDataContext<TextBox, ToolBarDemoDialogViewModel, string, LocalizableString>(
                t => t.Text,
                vm => vm.ToolBarViewModel.SearchBoxViewModel.PlaceholderText,
                localizableString => localizableString,
                _ => (LocalizableString)null,
                DualBindingMode.OneWay);

            layout.Add(placeholderTextBox, 1, 0);
            
            // search box Text
            layout.Add("Search text", 0, 1);
            // Read-only, so the box only shows what is typed into the search field even though its
            // binding is two-way.
            var searchTextBox = new TextBox { ReadOnly = true }; 
            searchTextBox.TextBinding.BindDataContext<ToolBarDemoDialogViewModel>(vm => vm.ToolBarViewModel.SearchBoxViewModel.Text, DualBindingMode.TwoWay);
            layout.Add(searchTextBox, 1, 1);

            // show/hide menu button
            layout.Add("Show menu", 0, 2);
            var showMenuCheckbox = new CheckBox();
            // Two-way, so the checkbox both shows and sets the toolbar view model's ShowMenu flag.
            showMenuCheckbox.CheckedBinding.BindDataContext<ToolBarDemoDialogViewModel>(vm => vm.ToolBarViewModel.ShowMenu, DualBindingMode.TwoWay);
            layout.Add(showMenuCheckbox, 1, 2);
            
            // search box test
            layout.Add("Disable button", 0, 3);
            var disableButtonCheckbox = new CheckBox();
            disableButtonCheckbox.CheckedBinding.BindDataContext<ToolBarDemoDialogViewModel>(vm => vm.ToolBarViewModel.DisableButton, DualBindingMode.TwoWay);
            layout.Add(disableButtonCheckbox, 1, 3);
            
            layout.Add("Hide button", 0, 4);
            var hideButtonCheckbox = new CheckBox();
            // Separate from "Disable button": this row binds HideButton, the previous row binds
            // DisableButton.
            hideButtonCheckbox.CheckedBinding.BindDataContext<ToolBarDemoDialogViewModel>(vm => vm.ToolBarViewModel.HideButton, DualBindingMode.TwoWay);
            layout.Add(hideButtonCheckbox, 1, 4);

            return layout;
        }

        private GroupBox CreateToolBarWithCenterAlignmentGroup()
        {
            var layout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
            };
            layout.Items.Add(CreateToolBarWithCenterAlignment());
            return new GroupBox
            {
                Text = "ToolBar with center aligned items",
                Content = layout,
            };
        }

        /// <summary>
        /// Adds seven items whose alignments are mixed between Right, Center and Left, so the bar
        /// shows where items added out of alignment order end up.
        /// </summary>
        private Controls.ToolBar.ToolBar CreateToolBarWithCenterAlignment()
        {
            var toolBar = new Controls.ToolBar.ToolBar();

            void AddToolBarItemsWithoutAlignmentOrder()
            {
                toolBar.AddLabel(Localizations.NotI18n("Right Side"), ToolBarItemAlignment.Right);
                toolBar.AddIcon(EtoIcons.Up, ToolBarItemAlignment.Center);
                toolBar.AddIcon(EtoIcons.Left, ToolBarItemAlignment.Left);
                toolBar.AddLabel(Localizations.NotI18n("Center"), ToolBarItemAlignment.Center);
                toolBar.AddIcon(EtoIcons.Right, ToolBarItemAlignment.Right);
                toolBar.AddLabel(Localizations.NotI18n("Left Side"), ToolBarItemAlignment.Left);
                toolBar.AddIcon(EtoIcons.Down, ToolBarItemAlignment.Center);
            }

            AddToolBarItemsWithoutAlignmentOrder();

            return toolBar;
        }

        private GroupBox CreateToolBarWithRadioButtonGroup()
        {
            var layout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
            };
            layout.Items.Add(CreateToolBarWithRadioButton());
            return new GroupBox
            {
                Text = "Toolbar with radio button group",
                Content = layout,
            };
        }

        /// <summary>
        /// 2x8 table. Row 0 has legacy text radios; row 1 has legacy icon radios on both sides;
        /// rows 2–3 have modern text radios; rows 4–7 have modern icon radios for indexes 0–3.
        /// Column 0 labels appear only on the first row of each section.
        /// </summary>
        private TableLayout CreateToolBarWithRadioButton()
        {
            var layout = new TableLayout(2, 8)
            {
                Padding = new Padding(MARGIN),
                Spacing = new Size(MARGIN, MARGIN)
            };

            // A local view model whose ViewOptions collects every legacy radio button made below;
            // it is not attached to any control or DataContext.
            var vm = new ToolBarViewModel();

            // legacy radio buttons with text
            layout.Add("Legacy radio buttons with text", 0, 0);

            var toolbar = new Controls.ToolBar.ToolBar();
            var legacyGroupWithText = toolbar.AddRadioButtonGroup(RadioButtonKind.Legacy, ToolBarItemAlignment.Center);

            // The first argument is null, so these buttons get no callback; "Left" starts checked.
            vm.ViewOptions.Add(legacyGroupWithText.AddButton(null, null, Localizations.NotI18n("Left"), null, true, null));
            vm.ViewOptions.Add(legacyGroupWithText.AddButton(null, null, Localizations.NotI18n("Right"), null, false, null));

            layout.Add(toolbar, 1, 0);

            // legacy radio buttons with icons
            layout.Add("Legacy radio buttons with icons", 0, 1);

            var toolbar2 = new Controls.ToolBar.ToolBar();
            toolbar2.AddLabel(Localizations.NotI18n("Icons:"), ToolBarItemAlignment.Left);
            var legacyGroupWithIcons1 = toolbar2.AddRadioButtonGroup(RadioButtonKind.Legacy, ToolBarItemAlignment.Left);

            vm.ViewOptions.Add(legacyGroupWithIcons1.AddButton(null, EtoIcons.Phone, (LocalizableString?)null, null, true, null));
            vm.ViewOptions.Add(legacyGroupWithIcons1.AddButton(null, EtoIcons.Tablet, (LocalizableString?)null, null, false, null));
            vm.ViewOptions.Add(legacyGroupWithIcons1.AddButton(null, EtoIcons.Desktop, (LocalizableString?)null, null, false, null));

            // A second label and group on the right side of the same toolbar, to show a legacy
            // group with each alignment.
            toolbar2.AddLabel(Localizations.NotI18n("Icons:"), ToolBarItemAlignment.Right);
            var legacyGroupWithIcons2 = toolbar2.AddRadioButtonGroup(RadioButtonKind.Legacy, ToolBarItemAlignment.Right);

            vm.ViewOptions.Add(legacyGroupWithIcons2.AddButton(null, EtoIcons.Phone, (LocalizableString?)null, null, true, null));
            vm.ViewOptions.Add(legacyGroupWithIcons2.AddButton(null, EtoIcons.Tablet, (LocalizableString?)null, null, false, null));
            vm.ViewOptions.Add(legacyGroupWithIcons2.AddButton(null, EtoIcons.Desktop, (LocalizableString?)null, null, false, null));

            layout.Add(toolbar2, 1, 1);

            // modern radio buttons with text
            layout.Add("Modern radio buttons with text", 0, 2);
            layout.Add(
                CreateTextRadioButtonToolBar(
                    new []
                    {
                        Localizations.NotI18n("Red"),
                        Localizations.NotI18n("Green"),
                        Localizations.NotI18n("Blue")
                    }, 0), 1, 2);
            
            // The second text row checks the third button, and its label lengths differ so the
            // buttons' differing widths are visible.
            layout.Add(
                CreateTextRadioButtonToolBar(
                    new []
                    {
                        Localizations.NotI18n("Short text"),
                        Localizations.NotI18n("A button with a very long text"),
                        Localizations.NotI18n("Medium length text")
                    }, 2), 1, 3);

            // modern radio buttons with icons
            layout.Add("Modern radio buttons with icons", 0, 4);

            // Row 4 + index holds the toolbar built for index 0–3, so each of the four icon
            // positions is checked on the left and disabled on the right once.
            for (var index = 0; index < 4; index++)
            {
                layout.Add(CreateIconRadioButtonToolBar(index), 1, 4 + index);
            }

            return layout;
        }

        /// <summary>
        /// Reacts only to SelectedValue changes and copies the new value into the mirror label's
        /// view model; other property changes are ignored.
        /// </summary>
        private void OnComboBoxVmPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ComboBoxViewModel.SelectedValue))
            {
                labelViewModel.Text = comboBoxViewModel.SelectedValue;
            }
        }

        /// <summary>
        /// Recalculates the menu button's visibility only when the menu's Enabled changes.
        /// </summary>
        private void OnMenuViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MenuViewModel.Enabled))
            {
                toolBarViewModel.ToolBarViewModel.UpdateMenuButtonVisibility();
            }
        }

        /// <summary>
        /// Reads only labels[0] to labels[2], so extra labels are ignored and fewer than three
        /// throws IndexOutOfRangeException. A checkedIndex outside 0–2 leaves every button
        /// unchecked.
        /// </summary>
        private static Controls.ToolBar.ToolBar CreateTextRadioButtonToolBar(LocalizableString[] labels, int checkedIndex)
        {
            var toolbar = new Controls.ToolBar.ToolBar();
            var vm = toolbar.AddRadioButtonGroup(RadioButtonKind.Text, ToolBarItemAlignment.Center);
            vm.AddButton(null, labels[0], null, checkedIndex == 0);
            vm.AddButton(null, labels[1], null, checkedIndex == 1);
            vm.AddButton(null, labels[2], null, checkedIndex == 2);

            return toolbar;
        }

        /// <summary>
        /// Builds two icon groups that differ only in how they use index. The left group checks
        /// button index and passes -1 as the disabled index, which matches no button. The right
        /// group passes -1 as the checked index and disables button index. For example, index 2
        /// checks EventContinue on the left and disables the third button on the right.
        /// </summary>
        private static Controls.ToolBar.ToolBar CreateIconRadioButtonToolBar(int index)
        {
            var toolbar = new Controls.ToolBar.ToolBar();

            CreateIconGroup(toolbar, index, -1, ToolBarItemAlignment.Left);
            CreateIconGroup(toolbar, -1, index, ToolBarItemAlignment.Right);

            return toolbar;
        }

        /// <summary>
        /// Adds four icon radio buttons. Only the button at checkedIndex is checked and only the
        /// one at disabledIndex is disabled; -1 in either means no button.
        /// </summary>
        private static void CreateIconGroup(
            Controls.ToolBar.ToolBar toolBar,
            int checkedIndex,
            int disabledIndex,
            ToolBarItemAlignment alignment)
        {
            var images = new[]
            {
                (Selected: EtoIcons.CheckBoxEmpty, Hover: EtoIcons.CheckBox),
                (Selected: EtoIcons.Clear, Hover: EtoIcons.Critical),
                (Selected: EtoIcons.EventContinue, Hover: EtoIcons.EventBreak),
                (Selected: EtoIcons.DoNothing, Hover: EtoIcons.DivContainer)
            };

            var vm = toolBar.AddRadioButtonGroup(RadioButtonKind.Icon, alignment);
            for (var index = 0; index < images.Length; index++)
            {
                var radioButton = vm.AddButton(null, images[index].Selected, images[index].Hover, null, checkedIndex == index);
                radioButton.Enabled = disabledIndex != index;
            }
        }

        /// <summary>
        /// Removes the two handlers that were added to view models while the toolbars were built.
        /// It relies on comboBoxViewModel and MenuViewModel having been set by the constructor's
        /// call to CreateContent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                comboBoxViewModel.PropertyChanged -= OnComboBoxVmPropertyChanged;
                toolBarViewModel.ToolBarViewModel.MenuViewModel.PropertyChanged -= OnMenuViewModelPropertyChanged;
            }
            
            base.Dispose(disposing);
        }
        
        #region ViewModels

        /// <summary>
        /// Backs the toggle tab: Toggle1 and Toggle2 are always opposite, and ToggleEnabled is
        /// always the opposite of CheckBoxState.
        /// </summary>
        private class ToggleDemoViewModel : ViewModel
        {
            private bool toggle1;
            /// <summary>
            /// Starts true so that Toggle2 begins as the opposite of Toggle1, which starts false.
            /// </summary>
            private bool toggle2 = true;
            private bool checkBoxState = true;

            public bool Toggle1
            {
                get => toggle1;
                set
                {
                    SetField(ref toggle1, value);
                    // Writes the other backing field directly instead of through the Toggle2
                    // setter, which would call back into this setter; a change event is then
                    // raised so the other toggle's binding updates.
                    toggle2 = !toggle1;
                    OnPropertyChanged(nameof(Toggle2));
                }
            }
            
            public bool Toggle2
            {
                get => toggle2;
                set
                { 
                    SetField(ref toggle2, value);
                    toggle1 = !toggle2;
                    OnPropertyChanged(nameof(Toggle1));
                }
            }

            /// <summary>
            /// Derived value with no backing field of its own. Its change event is raised by the
            /// CheckBoxState setter, and its default of false matches the initial CheckBoxState of
            /// true.
            /// </summary>
            public bool ToggleEnabled { get; private set; }

            public bool CheckBoxState
            {
                get => checkBoxState;
                [UsedImplicitly]
                set
                {
                    SetField(ref checkBoxState, value);
                    // For example, clearing the checkbox makes CheckBoxState false, so
                    // ToggleEnabled becomes true and both toggles in the "Disabled" box become
                    // enabled.
                    ToggleEnabled = !checkBoxState;
                    OnPropertyChanged(nameof(ToggleEnabled));
                }
            }
        }

        /// <summary>
        /// Backs the image button: IsDisabled gives the checkbox an inverted view of Enabled, and
        /// the command replaces the button text and preview image.
        /// </summary>
        private class ImageActionButtonDemoViewModel : ViewModel
        {
            private bool enabled = true;
            private string buttonText = "Select image";
            private Image previewImage;

            /// <summary>
            /// Keeps no state of its own: reading negates enabled and writing goes through Enabled,
            /// so the checkbox and the button never disagree.
            /// </summary>
            public bool IsDisabled
            {
                get => !enabled;
                [UsedImplicitly]
                set => Enabled = !value;
            }

            public bool Enabled
            {
                get => enabled;
                private set => SetField(ref enabled, value);
            }

            public string ButtonText
            {
                get => buttonText;
                private set => SetField(ref buttonText, value);
            }

            public Image PreviewImage
            {
                get => previewImage;
                private set => SetField(ref previewImage, value);
            }

            /// <summary>
            /// A new RelayCommand is made on every read; each run opens the file dialog and then
            /// sets ButtonText and PreviewImage from the result.
            /// </summary>
            public ICommand SelectImageCommand
                => new RelayCommand(() =>
                {
                    var (image, newText) = SelectImage();
                    ButtonText = newText;
                    PreviewImage = image;
                });

            /// <summary>
            /// On OK, the chosen file is loaded as an Eto Icon (a kind of Image) and its file name
            /// becomes the text, so picking logo.png gives "logo.png". On cancel, the image is null
            /// and the text goes back to "Select image", which clears any earlier preview.
            /// </summary>
            private static (Image image, string text) SelectImage()
            {
                var fileDialog = new OpenFileDialog();
                fileDialog.Filters.Add(new FileFilter("PNG", ".png"));

                // The file dialog is shown with the application's main form as its parent, not
                // with this dialog.
                var (icon, text) = fileDialog.ShowDialog(Application.Instance.MainForm) == DialogResult.Ok
                    ? (new Eto.Drawing.Icon(fileDialog.FileName), System.IO.Path.GetFileName(fileDialog.FileName))
                    : (null, "Select image");

                return (icon, text);
            }
        }

        /// <summary>
        /// Backs the first action button: DefaultValue is stored, and ButtonText is computed from
        /// it.
        /// </summary>
        private class ActionButtonDemoViewModel : ViewModel
        {
            private bool defaultValue;

            public bool DefaultValue
            {
                get => defaultValue;
                [UsedImplicitly]
                set
                {
                    SetField(ref defaultValue, value);
                    // ButtonText has no setter of its own, so its change event has to be raised
                    // here, or bound controls would keep the old text.
                    OnPropertyChanged(nameof(ButtonText));
                }
            }

            /// <summary>
            /// Returns "Default Value" when DefaultValue is true and "Custom Value" when it is
            /// false, which is also the initial value.
            /// </summary>
            public string ButtonText
                => defaultValue ? "Default Value" : "Custom Value";
        }

        #endregion
    }
}
