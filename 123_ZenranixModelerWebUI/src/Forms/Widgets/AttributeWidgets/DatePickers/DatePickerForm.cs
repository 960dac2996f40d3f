/*
 * Properties form for a date picker: the controls of its FormattingInfo come first, then the
 * placeholder and the other general input controls from the base form.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DatePickers
{
	internal class DatePickerForm : InputWidgetWithPlaceholderForm<DatePicker>
	{
		public DatePickerForm(DatePickerView obj)
			: base(obj)
		{
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			Element.FormattingInfo.CollectControls(group, false, false, true, true);
			base.CollectGeneralControls(group);
		}
	}
}
