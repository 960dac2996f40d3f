using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Controls.Buttons;

/// <summary>
/// A split button has a default behaviour and menu items
/// </summary>
[Handler(typeof(ISplitButtonHandler))]
public class SplitButton : SegmentedButton
{
    /// <summary>
    /// The typed handler that all the properties below forward to.
    /// </summary>
    private ISplitButtonHandler Handler => (ISplitButtonHandler)base.Handler;

    /// <summary>
    /// Gets or sets the menu items
    /// </summary>
    public IList<MenuItemModel> MenuItems { get; set; }

    /// <summary>
    /// Gets or sets the button text
    /// </summary>
    public string Text
    {
        get => this.Handler.Text;
        set => this.Handler.Text = value;
    }

    /// <summary>
    /// Gets or sets the button command, or null if not bound
    /// </summary>
    public Command Command
    {
        get => this.Handler.Command;
        set => this.Handler.Command = value;
    }

    /// <summary>
    /// Gets the command that shows the menu items
    /// </summary>
    public Command MenuCommand { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is the default button in a Dialog.
    /// </summary>
    public bool IsDefault
    {
        get => this.Handler.IsDefault;
        set => this.Handler.IsDefault = value;
    }

    /// <summary>
    /// The handler interface for a <see cref="SplitButton"/>
    /// </summary>
    public interface ISplitButtonHandler : SegmentedButton.IHandler
    {
        /// <summary>
        /// Gets or sets the button text
        /// </summary>
        /// <value>The button text</value>
        new string Text { get; set; }

        /// <summary>
        /// Gets or sets the button command to execute when the button is clicked
        /// </summary>
        new Command Command { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is the default button in a Dialog.
        /// </summary>
        bool IsDefault { get; set; }
        /// <summary>
        /// Added to Height when the drop-down menu is placed under the button.
        /// </summary>
        int VerticalOffset { get; }
        Control AnchorControl { get; }
        IEnumerable<BindableWidget> Segments { get; }
        void ManuallyInitialize();
    }

    /// <summary>
    /// The menu command is built first. The handler is initialised before Command is assigned,
    /// because the Command setter writes straight to the handler.
    /// </summary>
    public SplitButton(Command command, IList<MenuItemModel> menuItems)
    {
        MenuCommand = new Command((_, _) =>
        {
            // MenuItems is read each time the menu opens, so a later assignment takes effect. Null
            // opens no menu.
            if (MenuItems == null)
            {
                return;
            }
            // The menu is built from a read-only copy of the list taken when it opens.
            var contextMenu = ContextMenuUtils.BuildContextMenu(MenuItems.ToList().AsReadOnly());
            // The handler's segments go to the menu through its Properties under this key.
            contextMenu.Properties["TargetPlacementControls"] = Handler.Segments;
            contextMenu.Style = "SplitButtonContextMenuStyle";
            // Example: Height 24 with VerticalOffset 0 puts the menu at y 23, one pixel above the
            // button's bottom edge.
            contextMenu.Show(Handler.AnchorControl, location: new PointF(0, Height + Handler.VerticalOffset - 1));
        });

        Handler.ManuallyInitialize();
        Command = command;
        MenuItems = menuItems;
    }
}
