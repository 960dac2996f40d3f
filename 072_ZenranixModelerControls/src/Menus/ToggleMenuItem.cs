/*
 * Check menu item that forwards its command's image to a platform handler implementing IHandler.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Menus;

[Handler(typeof (IHandler))]
public class ToggleMenuItem : CheckMenuItem
{
  public ToggleMenuItem(CheckCommand command)
    : base(command)
  {
    // A null image is skipped, leaving the handler's image untouched.
    if (command.Image != null)
      this.Image = command.Image;
  }

  private new IHandler Handler => (IHandler) base.Handler;

  private Image Image
  {
    set => Handler.Image = value;
  }

  public new interface IHandler : CheckMenuItem.IHandler, MenuItem.IHandler, Widget.IHandler
  {
    Image Image { set; }
  }
}
