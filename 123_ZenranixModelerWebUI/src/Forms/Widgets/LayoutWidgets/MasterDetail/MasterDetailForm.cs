/*
 * Property form for the MasterDetail widget itself; it adds nothing to what WidgetForm supplies.
 */
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  internal class MasterDetailForm : WidgetForm<MasterDetail, MasterDetailView>
  {
    public MasterDetailForm(MasterDetailView view)
      : base(view)
    {
    }
  }
}
