/*
 * Base property form for both regions. Its common section shows the themable controls of the
 * edited region, and subclasses such as DetailForm add the general controls.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  internal abstract class MasterDetailRegionForm<T> : CommonForm<T> where T : MasterDetailRegion
  {
    protected MasterDetailRegionForm(T obj)
      : base(obj)
    {
    }

    protected override void CollectCommonControls(IGroup grp)
    {
      this.CollectThemableControls(grp, this.Element);
    }
  }
}
