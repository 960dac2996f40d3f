/*
 * Registers, as a service, a hidden command-line flag named enable-master-detail that takes no
 * value and is described as enabling the master/detail widget.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  [Service]
  internal class EnableMasterDetailOption : IOptionDefinition
  {
    public string Name
    {
      get
      {
        return "enable-master-detail";
      }
    }

    public string Description
    {
      get
      {
        return "Enable the master / detail widget";
      }
    }

    public bool TakesValue
    {
      get
      {
        return false;
      }
    }

    public bool IsHidden
    {
      get
      {
        return true;
      }
    }
  }
}
