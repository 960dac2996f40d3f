/*
 * Render modes of the old label widget, read by the label conversion. Normal keeps the label,
 * while each Heading value, shown by its Description text, maps to the text heading with the same
 * number.
 */
using Zenranix.Modeler.Utility;
using System.ComponentModel;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Conversion
{
  public enum OldLabelRenderMode
  {
    Normal,
    [Description("Heading 1")]
    [UsedImplicitly]
    Heading1,
    [Description("Heading 2")]
    Heading2,
    [Description("Heading 3")]
    [UsedImplicitly]
    Heading3,
    [Description("Heading 4")]
    [UsedImplicitly]
    Heading4,
    [Description("Heading 5")]
    [UsedImplicitly]
    Heading5,
    [Description("Heading 6")]
    [UsedImplicitly]
    Heading6
  }
}
