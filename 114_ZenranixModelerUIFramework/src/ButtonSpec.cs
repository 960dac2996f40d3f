/*
 * Describes a button and builds its Eto control: CreateInnerControl makes a SplitButton when menu
 * items are set and a plain Button otherwise, and UpdateInnerControl pushes the name, enabled
 * state, size, icon and a new command onto that control. Each command runs Action and then has the
 * owning framework control rebuild its contents, unless the button dismisses the dialog. Enabled,
 * Icon and WithMenuItems return the same instance, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Commands;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework;

public class ButtonSpec : InPanelSpec<ButtonSpec>, IFocusableControl {
    /// <summary>
    /// The public constructor cuts names longer than this many characters with Truncate.
    /// </summary>
    private const int MAX_NAME_LENGTH = 100;

    /// <summary>
    /// True while Action runs. Every command this spec creates shares it, so a click that arrives
    /// during that run is ignored.
    /// </summary>
    private bool isBusy;

    private Image icon;

    public bool IsEnabled { get; private set; } = true;

    public ButtonSpec(LocalizableString name, Action onClick, int topPadding = 0) : base(topPadding) {
        Name = name.Truncate(MAX_NAME_LENGTH);
        Action = onClick;
    }

    internal ButtonSpec(LocalizableString name, Action onClick, bool isDefault, bool focused, bool isCancel = false, bool isDismissingDialog = false, bool enabled = true, int topPadding = 0)
        : this(name, onClick, topPadding) {
        IsDismissingDialog = isDismissingDialog;
        Focused = focused;
        IsDefaultButton = isDefault;
        IsCancelButton = isCancel;
        IsEnabled = enabled;
    }

    internal Action Action { get; set; }

    public LocalizableString Name { get; set; }

    public bool Focused { get; }
    public bool IsDefaultButton { get; }
    public bool IsCancelButton { get; internal set; }
    public bool IsDismissingDialog { get; }
    public Control FocusControl => GetInnerControl();
    internal override bool IsResizable => false;
    internal IList<MenuItemModel> MenuItems { get; set; }

    public override IEnumerable<IGroup> Groups => [];

    internal override Control CreateInnerControl(IUIFrameworkControlInner uiFrameworkControl) {
        var command = GetCommandWithAction(uiFrameworkControl);

        if (MenuItems != null && MenuItems.Any()) {
            return new SplitButton(command, MenuItems) {
                IsDefault = IsDefaultButton
            };
        }

        return new Button {
            Command = command
        };
    }

    /// <summary>
    /// The icon is compared by reference and menu items only by whether they are set. Gaining or
    /// losing menu items decides Button versus SplitButton, so it makes the specs differ; the item
    /// lists themselves are not compared.
    /// </summary>
    internal override bool IsEquivalentTo(ButtonSpec other) {
        return base.IsEquivalentTo(other)
            && ReferenceEquals(icon, other.icon)
            && ((MenuItems == null && other.MenuItems == null) || (MenuItems != null && other.MenuItems != null))
            && GetType() == other.GetType();
    }

    internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement) {
        var command = GetCommandWithAction(propertiesControl);
        command.Enabled = IsEnabled;

        innerControl.Enabled = IsEnabled;
        innerControl.ID = automationId;

        if (innerControl is Button button) {
            button.Command = command;
            button.Text = Name;

            // The minimum width is 75; the minimum height is 24 on Windows and 0 on other
            // platforms.
            button.MinimumSize = new Size(75, RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? 24 : 0);
            // A width of -1 means unset, and the button then fills its parent: a parent width of
            // 200 with horizontal padding of 10 gives 200 - 10 - 1 = 189.
            if (button.Parent.Width > -1 && button.Width == -1) {
                button.Width = button.Parent.Width - ((button.Parent as Panel)?.Padding.Horizontal ?? 0) - 1;
            }

            if (!ReferenceEquals(button.Image, icon)) {
                button.Image = icon;
            }
        }
        else if (innerControl is SplitButton splitButton) {
            splitButton.Command = command;
            splitButton.Text = Name;
            splitButton.MenuItems = MenuItems;
        }
    }

    private Command GetCommandWithAction(IUIFrameworkControl uiFrameworkControl) {
        return new SafeEtoCommand((_, _) => {
            // Ignores the click when an earlier click's action is still running or when no action
            // is set.
            if (isBusy || Action == null) {
                return;
            }

            try {
                isBusy = true;
                Action();
                // A dismissing button returns before the rebuild, and the finally block still
                // clears isBusy.
                if (IsDismissingDialog) {
                    return;
                }

                uiFrameworkControl.RebuildContents();
            }
            finally {
                isBusy = false;
            }
        });
    }

    public ButtonSpec Enabled(bool enabled) {
        IsEnabled = enabled;
        return this;
    }

    public ButtonSpec Icon(Image _icon) {
        icon = _icon;
        return this;
    }

    public ButtonSpec WithMenuItems(IList<MenuItemModel> menuItems) {
        MenuItems = menuItems;
        return this;
    }
}
