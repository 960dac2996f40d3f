/*
 * Lists eleven ARIA roles a button can take, from button and link to tree item.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons {
    public enum ButtonAriaRoleType {
        Button,
        Link,
        Checkbox,
        Radio,
        Tab,
        MenuItem,
        MenuItemCheckbox,
        MenuItemRadio,
        Option,
        Switch,
        TreeItem
    }
}
