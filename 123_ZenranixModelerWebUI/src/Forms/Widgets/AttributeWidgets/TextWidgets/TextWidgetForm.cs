/*
 * Shared properties dialog for text widgets, which puts the maximum length controls before the
 * inherited general controls. These controls read and write Element.MaxLength in one of two ways:
 * a text box with a button that opens MaxLengthEditorForm, or radio buttons with a numeric box.
 * The Target given to each control decides which set appears.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets
{
	public abstract class TextWidgetForm<TWidget> : InputWidgetWithPlaceholderForm<TWidget> where TWidget : TextWidget
	{
		protected TextWidgetForm(InputWidgetView<TWidget> obj)
			: base(obj)
		{
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			CollectMaximumLengthControls(group);

			base.CollectGeneralControls(group);
		}

		private void CollectMaximumLengthControls(IGroup group)
		{
			// The button runs the dialog inside an undo transaction, and the default text matches
			// what MaxLength.ToString returns for code -1.
			GroupUtil.AddTextBoxAndButton(group, "Maximum length", "...", () => UndoManager.TransactionDo(Element, "edit maximum length", EditMaximumLength), true).Get(() =>
			{
				return Element.MaxLength.ToString();
			}).Target(Target.ChangeableName).DefaultValue("Attribute length");

			GroupUtil.AddRadioButtonsEnum<MaxLength.MaxLengthTypeEnum>(group, "Maximum length", false).Get(() =>
			{
				return Element.MaxLength.MaxLengthType;

			}).Set(v =>
			{
				Element.MaxLength.MaxLengthType = v;

			}).Target(Target.Name);

			TypedControlSpec<int> customControlSpec = GroupUtil.AddNumericUpDown(group, "Custom maximum length", 1, int.MaxValue, 1).Get(() =>
			{
				return Element.MaxLength.CustomMaxLength;

			}).Set(v =>
			{
				Element.MaxLength.CustomMaxLength = v;

			}).Target(Target.Name);
			// Evaluated when the controls are collected; a type change rebuilds the form, which
			// evaluates it again.
			customControlSpec.Editable(Element.MaxLength.MaxLengthType == MaxLength.MaxLengthTypeEnum.Custom);
		}

		private bool EditMaximumLength()
		{
			// The dialog starts from the current code and writes back only on OK, and the returned
			// flag goes to TransactionDo.
			using (MaxLengthEditorForm form = new MaxLengthEditorForm(Element.MaxLength.DbCode))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					Element.MaxLength.DbCode = form.Value;
					return true;
				}
				return false;
			}
		}

	}
}
