/*
 * Demonstrates multi-line text boxes whose state lives in one MultiLineTextBoxControlDemoModel
 * instance. The boxes show fixed minimum line counts, a read-only box, monospaced text and an
 * optional dynamic-height box. A further box takes its maximum length, editability and tooltip
 * from other controls.
 */
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UIFramework.Test
{
	public class UIFrameworkControlsDemoMultiLineTextBox : IComponentTest
	{
		readonly MultiLineTextBoxControlDemoModel model = new MultiLineTextBoxControlDemoModel();

		public void CollectControls(IGroup grp)
		{
			grp.AddLabel("The multi-line textbox shows a vertical scrollbar when the text doesn't fit in the view:");

			// The count is pre-incremented, so at 3 it becomes 4 and CreateMultiLineText receives
			// 4. Its result replaces the text bound to the first box and to the dynamic-height
			// box.
			grp.AddButton("Add line of text", () => model.EnabledMultilineTextBoxText = MultiLineTextBoxControlDemoModel.CreateMultiLineText(++model.MultilineTextBoxLineCount)).Width(100).IndentControlMargin();
			
			grp.AddMultilineTextBox("Enabled (4 lines)", minLines: 4).Get(() => model.EnabledMultilineTextBoxText).Set(v => model.EnabledMultilineTextBoxText = v);
			// Only a getter is bound here, so this box has no delegate to write edits back to the
			// model.
			grp.AddMultilineTextBox("Disabled (3 lines)", minLines: 3).Get(() => model.DisabledMultilineTextBoxText);
			grp.AddMultilineTextBox("Monospaced font (7 lines)", minLines: 7, monospaced: true).Get(() => model.MonospacedFontText).Set(v => model.MonospacedFontText = v);

			if (model.HasDynamicHeight)
			{
				grp.AddLabel("When the number of lines is not specified, the multi-line textbox fills the available vertical space (resize the dialog to test this):");
				grp.AddMultilineTextBox("Dynamic height").Get(() => model.EnabledMultilineTextBoxText).Set(v => model.EnabledMultilineTextBoxText = v);
			}

			var otherFeaturesGroup = grp.AddGroupBox("Other features");

			otherFeaturesGroup.AddLabel("The multiline textbox has a limited text length and a tooltip that contains the text of the textbox:");
			otherFeaturesGroup.AddNumericUpDown("Max text length", 1, Int32.MaxValue).Get(() => model.MultilineTextBoxMaxLength).Set(v => model.MultilineTextBoxMaxLength = v);
			otherFeaturesGroup.AddCheckBox("Enabled").Get(() => model.IsMultilineTextBoxEnabled).Set(v => model.IsMultilineTextBoxEnabled = v).IndentControlMargin();
			// maxLength, Editable and ToolTip take the model values as they are when this line
			// runs, so changes from the two controls above apply only once CollectControls runs
			// again.
			otherFeaturesGroup.AddMultilineTextBox("Give me text", monospaced: false, minLines: 3, maxLength: model.MultilineTextBoxMaxLength).Get(() => model.IsMultilineTextBoxEnabledTextBoxText).Set(v => model.IsMultilineTextBoxEnabledTextBoxText = v).Editable(model.IsMultilineTextBoxEnabled).ToolTip(model.IsMultilineTextBoxEnabledTextBoxText);
		}
	}
}
