/*
 * Shared property form for member widgets. It adds a read-only style choice to the editability
 * controls, and makes an attribute path selector the data source control. Both controls are bound
 * to the edited member widget.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets
{
  public abstract class MemberWidgetForm<TWidget, TWidgetView> : InputWidgetForm<TWidget, TWidgetView> where TWidgetView : MemberWidgetView<TWidget> where TWidget : MemberWidget
  {
    protected MemberWidgetForm(TWidgetView obj) : base(obj)
    {
    }

    protected override void CollectEditabilityControls(IGroup group)
    {
      base.CollectEditabilityControls(group);
      // Finds the nearest enclosing DataView so the Inherit option can show what it would resolve
      // to. The result is null when no data view encloses the widget.
      DataView dataView = ((Widget) Element).FindEnclosingWidget<DataView>();
      string readOnlyStyle = (dataView == null ? (string) null : dataView.ReadOnlyStyle.ToString());
      // The Inherit caption reads, for example, "Based on data view (X)" with the data view's
      // style. When no data view encloses the widget, it names the caption of the Text style
      // instead. The other options show their enum name, and Inherit is the default value.
      GroupUtil.AddRadioButtons<ReadOnlyStyle>(group, "Read-only style", (IEnumerable<ReadOnlyStyle>) Enum.GetValues(typeof (ReadOnlyStyle)), (Func<ReadOnlyStyle, string>) (style => style == ReadOnlyStyle.Inherit ? (readOnlyStyle == null ? "Not enclosed by a data view (" + EnumUtil.GetCaption<ReadOnlyStyle>(ReadOnlyStyle.Text) + ")" : "Based on data view (" + readOnlyStyle + ")") : style.ToString())).Get(new Func<ReadOnlyStyle>(() => ((MemberWidget) this.Element).ReadOnlyStyle)).Set((Action<ReadOnlyStyle>) (v => ((MemberWidget) this.Element).ReadOnlyStyle = v)).DefaultValue(ReadOnlyStyle.Inherit);
    }

    protected override void CollectDataSourceControls(IGroup grp)
    {
      // The selector picks attributes through this form's view as the path context. The second
      // lambda shows the chosen attribute in the context of this widget.
      GroupUtil.AddSelector<AttributePath>(grp, "Attribute (path)", (Func<AttributePath, Option<AttributePath>>) (t => CommonSelectors.SelectAttribute((IOldAttributePathContextProvider) this.view, t)), (Action<AttributePath>) (v => MemberWidgetForm<TWidget, TWidgetView>.ShowAttribute(v, (IHasContext) this.Element))).Get(new Func<AttributePath>(() => ((MemberWidget) this.Element).AttributePath)).Set((Action<AttributePath>) (v => ((MemberWidget) this.Element).AttributePath = v));
    }
  }
}
