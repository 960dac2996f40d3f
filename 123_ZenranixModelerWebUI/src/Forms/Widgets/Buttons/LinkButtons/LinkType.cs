/*
 * Lists four link kinds and registers them through ModelEnum under "Forms" and "LinkType".
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons
{
  [ModelEnum("Forms", "LinkType")]
  public enum LinkType
  {
    Web,
    Email,
    Call,
    Text
  }
}
