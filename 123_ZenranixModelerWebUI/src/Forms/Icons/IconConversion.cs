/*
 * Turns each button's older image reference into an icon: for every Button and then every
 * ControlBarButton with a non-null OldImageId, Icon is replaced by an ImageIcon built from that id
 * and FixIDs is run on the button. Buttons without an old image keep their current icon.
 */
using System;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;

namespace Zenranix.Modeler.WebUI.Forms.Icons
{
  internal class IconConversion : OneTimeConversionBase
  {
    public override string Name
    {
      get { return "IconConversion"; }
    }

    #region Overrides of OneTimeConversionBase

    public override void Convert(Core.IProject project)
    {
      foreach (Button button in project.GetAllStorageObjects<Button>())
      {
        if(button.OldImageId != null)
        {
          button.Icon = new ImageIcon(button, button.OldImageId);
          FixIDs(button);
        }
      }
      foreach (ControlBarButton button in project.GetAllStorageObjects<ControlBarButton>())
      {
        if(button.OldImageId != null)
        {
          button.Icon = new ImageIcon(button, button.OldImageId);
          FixIDs(button);
        }
      }
    }

    #endregion
  }
}
