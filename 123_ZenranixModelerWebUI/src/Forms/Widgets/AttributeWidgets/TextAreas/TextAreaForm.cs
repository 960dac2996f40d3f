/*
 * Edits a text area's properties, keeping the row count in two buffered fields instead of on the
 * widget. A stored count of 0 becomes autoGrow true with numberOfLines 5, so the numeric control
 * still shows a usable count. OnOKPressed folds the two fields back into one value and writes 0
 * when autoGrow is set. The message text boxes write straight to the widget.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextAreas
{
	class TextAreaForm : TextWidgetForm<TextArea>
	{
		private bool autoGrow;
		private int numberOfLines;

		public TextAreaForm(TextAreaView obj)
			: base(obj)
		{

			int lines = obj.Element.NumberOfLines;
			autoGrow = lines == 0;
			numberOfLines = autoGrow ? TextArea.DEFAULT_NUMBER_OF_LINES : lines;
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			GroupUtil.AddRadioButtonsBool(group, "Grow automatically", "Yes", "No", false, extraVerticalSpace: 0).Get(() =>
			{
				return autoGrow;
			}).Set(v => autoGrow = v);

			// Editability is fixed when the controls are collected, so the count stays locked if
			// autoGrow was on at that moment.
			GroupUtil.AddNumericUpDown(group, "Number of lines", 1, 1000, 1).Get(() =>
			{
				return numberOfLines;
			}).Set(v => numberOfLines = v).DefaultValue(TextArea.DEFAULT_NUMBER_OF_LINES).Editable(!autoGrow).Target(autoGrow ? Target.Name : Target.All);

			GroupUtil.AddTextBox(group, "Counter message").Get(() =>
			{
				return Element.CounterMessage;
			}).Set(v => Element.CounterMessage = v);

			GroupUtil.AddTextBox(group, "Text too long message").Get(() =>
			{
				return Element.TextTooLongMessage;
			}).Set(v => Element.TextTooLongMessage = v);

			base.CollectGeneralControls(group);
		}

		public override bool OnOKPressed()
		{
			if (!base.OnOKPressed())
				return false;

			// Written only after the base form accepts; for example, autoGrow off with 8 lines
			// stores 8.
			Element.NumberOfLines = autoGrow ? 0 : numberOfLines;

			return true;
		}

	}
}
