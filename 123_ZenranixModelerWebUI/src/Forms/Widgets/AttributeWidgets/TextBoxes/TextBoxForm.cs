/*
 * Builds the properties dialog for a text box. The password and input mask options come ahead of
 * the shared text widget controls, and the widget's own formatting controls are added after the
 * base formatting group. Each control reads and writes the widget's properties directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes
{
	class TextBoxForm : TextWidgetForm<TextBox>
	{
		public TextBoxForm(TextBoxView obj)
			: base(obj)
		{
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			IAttr attr = AttributePathUtil.ResolveNullable(Element.AttributePath, Element);
			// The password option is offered only for string or hashed string attributes, which
			// matches the client types TextBox can export, and also when the attribute path does
			// not resolve.
			if (attr == null || attr.Type is StringAttributeType || attr.Type is HashedStringAttributeType)
			{
				GroupUtil.AddRadioButtonsBool(group, "Show as password", "Yes", "No", false, extraVerticalSpace: 0).Get(() =>
				{
					return Element.IsPasswordBox;
				}).Set(v => Element.IsPasswordBox = v).DefaultValue(TextBox.DEFAULT_IS_PASSWORD_BOX);
			}

			GroupUtil.AddTextBox(group, "Input mask").Get(() =>
			{
				return Element.InputMask;
			}).Set(v => Element.InputMask = v);

			base.CollectGeneralControls(group);
		}

		protected override void CollectFormattingControls(IGroup grp)
		{
			base.CollectFormattingControls(grp);
			Element.FormattingInfo.CollectControls(grp, true);
		}

	}
}
