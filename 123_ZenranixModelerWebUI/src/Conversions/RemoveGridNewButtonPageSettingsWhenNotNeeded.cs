/*
 * Clears PageId in the page settings of every grid new button whose edit location is anything
 * other than Form. Buttons that edit in a form keep their page reference.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class RemoveGridNewButtonPageSettingsWhenNotNeeded : OneTimeConversionBase
  {
    public override string Name => nameof(RemoveGridNewButtonPageSettingsWhenNotNeeded);

    public override void Convert(IProject project)
    {
      project.GetAllStorageObjects<GridNewButton>()
        .Where(newButton => newButton.EditLocation != NewButtonEditLocation.Form)
        .ForEach(newButton => newButton.PageSettings.PageId = null);
    }
  }
}
