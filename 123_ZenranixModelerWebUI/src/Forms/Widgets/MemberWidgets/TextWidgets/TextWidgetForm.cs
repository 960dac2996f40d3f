/*
 * Base property form for text widgets that puts the maximum length controls ahead of the general
 * ones. There are two ways to set the length. A read-only text box has a button that opens
 * MaxLengthEditorForm inside an undo transaction. Radio buttons pick the length type, with a
 * numeric box only for the custom type.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.FilterWidgets;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Undo;
using ModelSdkRobust = Zenranix.Modeler.Storage.ModelSdkRobust;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.TextWidgets
{
	public abstract class TextWidgetForm<TWidget> : AttributeWidgetWithPlaceholderForm<TWidget>
		where TWidget : TextWidget
	{
		#region Constructor

		protected TextWidgetForm(TWidget element) : base(element) {}

		#endregion

		protected override void CollectGeneralControls(IGroup group)
		{
			CollectMaximumLengthControls(group);
			base.CollectGeneralControls(group);
		}

		private void CollectMaximumLengthControls(IGroup group)
		{
			group.AddTextBoxAndButton("Maximum length", "...", () =>
			{
				UndoManager.TransactionDo(Element, "edit maximum length", () => EditMaximumLength());
			}, readOnly: true)
			.Get(() => Element.GetMaxLengthDescription())
			.Target(Target.Server)
			.DefaultValue("Attribute length");

			group.AddRadioButtonsEnum<TextWidget.MaxLengthTypeEnum>("Maximum length").Get(() => Element.MaxLengthType).Set(v => Element.MaxLengthType = v).Target(Target.Client);
			// Checked when the controls are collected, so the numeric box follows a type change
			// only once the group is rebuilt.
			if (Element.MaxLengthType == TextWidget.MaxLengthTypeEnum.Custom)
			{
				group.AddNumericUpDown("Custom max length", 1, int.MaxValue).Get(() => Element.CustomMaxLength).Set(v => Element.CustomMaxLength = v).Target(Target.Client);
			}
		}

		private bool EditMaximumLength()
		{
			using (var form = new MaxLengthEditorForm(Element.MaxLengthCode))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					// Only an OK result writes the new code back. Cancelling leaves Element
					// unchanged and returns false.
					Element.MaxLengthCode = form.Value;
					return true;
				}
				return false;
			}
		}
	}
}
