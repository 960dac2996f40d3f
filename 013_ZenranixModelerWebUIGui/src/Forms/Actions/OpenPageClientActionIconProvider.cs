/*
 * Chooses an open-page action's icon from the platform of its target page: Web gives the page
 * icon, Native the native page icon, and any other value the error icon, in both Eto and legacy
 * System.Drawing forms.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using EtoIcons = Zenranix.Modeler.Theming.EtoIcons;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class OpenPageClientActionIconProvider : ObjectIconProvider<OpenPageClientAction>
  {
    /// <summary>
    /// Returns the Eto image; GetLegacyIcon below repeats the same platform mapping with
    /// System.Drawing images.
    /// </summary>
    public override Eto.Drawing.Image GetIcon(OpenPageClientAction obj)
    {
      switch (obj.PageSettings.PagePlatform)
      {
        case SupportedPlatform.Web:
          return EtoIcons.Page;
        case SupportedPlatform.Native:
          return EtoIcons.NativePage;
        default:
          return EtoIcons.Error;
      }
    }

    public override Image GetLegacyIcon(OpenPageClientAction obj)
    {
      switch (obj.PageSettings.PagePlatform)
      {
        case SupportedPlatform.Web:
          return Icons.Page;
        case SupportedPlatform.Native:
          return Icons.NativePage;
        default:
          return Icons.Error;
      }
    }
  }
}
