/*
 * Builds the property-editor controls shared by attribute-bound widgets. It adds a selector that
 * binds the element's attribute path and a helper that adds a Required yes/no choice plus its
 * message box. The helper takes pointers, so each subclass decides where those two values are read
 * from and written to.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
	public abstract class AttributeWidgetForm<TWidget, TWidgetView> : LabeledWidgetForm<TWidget, TWidgetView> where TWidget : AttributeWidget where TWidgetView : AttributeWidgetView<TWidget>
	{
		protected AttributeWidgetForm(TWidgetView obj) : base(obj)
		{
		}

		protected override void CollectDataSourceControls(IGroup grp)
		{
			// The selector starts from the element's current path and opens
			// CommonSelectors.SelectAttribute against the view. A chosen path is assigned directly
			// to Element.AttributePath, so whatever that property setter does runs on each change.
			grp.AddSelector<AttributePath>("Attribute (path)", (AttributePath t) => CommonSelectors.SelectAttribute(view, t), null).Get(() => base.Element.AttributePath).Set(delegate(AttributePath v)
			{
				base.Element.AttributePath = v;
			});
		}

		/// <summary>
		/// Whether a value is required, and the message shown when it is not given.
		/// </summary>
		protected void CollectRequiredControls(IGroup grp, Pointer<bool> required, Pointer<string> requiredMessage)
		{
			// The default of No matches InputWidget.DEFAULT_REQUIRED.
			grp.AddRadioButtonsBool("Required", "Yes", "No", false, null, 0).Get(required.Get).Set(required.Set).DefaultValue(false);
			grp.AddTextBox("Required message").Get(requiredMessage.Get).Set(requiredMessage.Set);
		}
	}
}
