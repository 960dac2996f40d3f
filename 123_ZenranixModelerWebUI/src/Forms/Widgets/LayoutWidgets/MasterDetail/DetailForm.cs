/*
 * Builds the property editor for a detail region. The base general controls come first. Then
 * responsive weight, tablet weight and title are added, each bound to the region through getter
 * and setter lambdas.
 */
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  internal class DetailForm : MasterDetailRegionForm<MasterDetailDetailRegion>
  {
    public DetailForm(MasterDetailDetailRegion element)
      : base(element)
    {
    }

    protected override void CollectGeneralControls(IGroup grp)
    {
      base.CollectGeneralControls(grp);
      // MasterDetail.Check compares these weights with the master's and reports an error unless
      // each pair totals 12, as the defaults 3 and 9 do.
      GroupUtil.AddNumericUpDown(grp, "Responsive weight", 1, 11).Get(new Func<int>(() => this.Element.ResponsiveWeight)).Set(v => this.Element.ResponsiveWeight = v).MakeDefaultProperty();
      GroupUtil.AddNumericUpDown(grp, "Tablet weight", 1, 11).Get(new Func<int>(() => this.Element.TabletWeight)).Set(v => this.Element.TabletWeight = v).MakeDefaultProperty();
      GroupUtil.AddTextBox(grp, "Title", new int?(), true).Get(new Func<string>(() => this.Element.DetailTitle)).Set(v => this.Element.DetailTitle = v);
    }
  }
}
