/*
 * Adds a read-only style choice to a member widget's editability settings, after the base input
 * widget controls. The caption of the Inherit option depends on where the widget sits, so the user
 * sees which style would apply.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.TestingElements;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets
{
	public abstract class MemberWidgetForm<TWidget> : InputWidgetForm<TWidget>
		where TWidget : MemberWidget
	{
		#region Constructor

		protected MemberWidgetForm(TWidget element)
			: base(element)
		{
		}

		#endregion

		protected override void CollectEditabilityControls(IGroup group)
		{
			base.CollectEditabilityControls(group);

			var readOnlyStyle = Element.FindEnclosingWidget<DataView>()?.ReadOnlyStyle;
			// An enclosing data view with a style gives "Based on data view (…)". Inside a snippet
			// without one gives the snippet text. Otherwise the caption names the Text style.
			var inheritCaption =
				readOnlyStyle == null
					? Element.FindContaining<Documents.Snippets.Snippet>() == null ? "Not enclosed by a data view (" + EnumUtil.GetCaption(ReadOnlyStyle.Text) + ")" : "Inherited from snippet call"
					: "Based on data view (" + EnumUtil.GetCaption(readOnlyStyle.Value) + ")";

			// Without a web document object, the group keeps only the base controls.
			if (this.HasWebDocumentObject())
			{
				group.AddRadioButtons<ReadOnlyStyle>("Read-only style", EnumUtil.GetValues<ReadOnlyStyle>(), style => style == ReadOnlyStyle.Inherit ? inheritCaption : EnumUtil.GetCaption(style)).Get(() => Element.ReadOnlyStyle).Set(v => Element.ReadOnlyStyle = v).DefaultValue(ReadOnlyStyle.Inherit);
			}
		}
	}
}
