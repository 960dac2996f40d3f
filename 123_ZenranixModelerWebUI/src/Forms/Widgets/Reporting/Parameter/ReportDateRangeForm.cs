/*
 * Builds the general property controls for a date range selector: fields per row, from and to
 * captions, whether to show the from/to range, and minimum and maximum year. Each control is bound
 * to the element through a getter and setter, and the base parameter controls are added last.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    class ReportDateRangeForm : ReportParameterForm<ReportDateRangeSelector, ReportDateRangeSelectorView>
    {
        public ReportDateRangeForm(ReportDateRangeSelectorView obj)
            : base(obj)
        { }

        protected override void CollectGeneralControls(IGroup group)
        {
            // Fields per row spans 1 to 7 and defaults to 3.
            GroupUtil.AddNumericUpDown(group, "Fields per row", 1, 7, 1)
                .Get(() => Element.FieldsPerRow).Set(v => Element.FieldsPerRow = v).DefaultValue(3);

            GroupUtil.AddTextBox(group, "From caption")
                .Get(() => Element.FromCaption).Set(v => Element.FromCaption = v);
			GroupUtil.AddTextBox(group, "To caption")
				.Get(() => Element.ToCaption).Set(v => Element.ToCaption = v);

			// "Show from/to" defaults to true when no value is set.
			GroupUtil.AddRadioButtonsBool(group, "Show from/to", "Yes", "No", false)
				.Get(() => Element.ShowFromToRange).Set(v => Element.ShowFromToRange = v).DefaultValue(true);

			// Both year boxes reach from 1 up to int.MaxValue.
			GroupUtil.AddNumericUpDown(group, "Min. year", 1, int.MaxValue, 1)
				.Get(() => Element.MinYear).Set(v => Element.MinYear = v);
			GroupUtil.AddNumericUpDown(group, "Max. year", 1, int.MaxValue, 1)
				.Get(() => Element.MaxYear).Set(v => Element.MaxYear = v);
			
			base.CollectGeneralControls(group);
        }
    }
}
