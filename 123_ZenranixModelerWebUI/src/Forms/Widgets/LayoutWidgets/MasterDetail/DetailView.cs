/*
 * Designer view of the detail region. The shared region view paints the "Detail" caption supplied
 * here above the region's widget, and a request for properties opens a DetailForm on the same
 * region.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  internal class DetailView : MasterDetailRegionView<MasterDetailDetailRegion>
  {
    public DetailView(MasterDetailView container, MasterDetailDetailRegion element)
      : base(container, element)
    {
    }

    protected override string HeaderTitle
    {
      get
      {
        return "Detail";
      }
    }

    protected override IDocumentObjectForm GetPropertiesFormObject()
    {
      // Each call makes a new form that wraps this view's region.
      return new DetailForm(this.Element);
    }
  }
}
