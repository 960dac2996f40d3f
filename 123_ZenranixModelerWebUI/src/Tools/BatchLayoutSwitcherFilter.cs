/*
 * Filter choices for switching page layouts in batch; Description attributes supply the display
 * text for each choice except AllPages, which carries none.
 */
using System.ComponentModel;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Tools
{
  internal enum BatchLayoutSwitcherFilter
  {
    AllPages,
    [Description("Only pages that are always opened in content")]
    OpenedInContent,
    [Description("Only pages that are always opened as a pop-up")]
    OpenedInPopUp,
    [Description("Only pages that are always opened as a modal pop-up")]
    OpenedInModalPopUp,
    [Description("Only pages that are never opened from the model (only from Java actions or custom widgets)")]
    NotOpened
  }
}
