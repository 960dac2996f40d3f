/*
 * Form for a date-range report parameter. The inherited Parameter selector comes first, then the
 * fields-per-row count, the From and To captions, a toggle for the from/to range, and minimum and
 * maximum years. Each control reads and writes the matching property of the element.
 */
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    [Form(typeof(ReportDateRangeSelector))]
    internal class ReportDateRangeSelectorForm : ReportParameterForm<ReportDateRangeSelector>
    {
        public ReportDateRangeSelectorForm(ReportDateRangeSelector element)
            : base(element)
        {
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            // The base call comes first here, so the Parameter selector sits above the date-range
            // settings, unlike forms that call the base last.
            base.CollectGeneralControls(group);
             // The count is bounded between 1 and 7, and a new selector starts at 3 fields per
             // row.
             group.AddNumericUpDown("Fields per row", 1, 7, 1)
                .Get(() => Element.FieldsPerRow)
                .Set(v => Element.FieldsPerRow = v)
                .DefaultValue(3);
            group.AddTextBox("From caption")
                .Get(() => Element.FromCaption)
                .Set(v => Element.FromCaption = v);
            group.AddTextBox("To caption")
                .Get(() => Element.ToCaption)
                .Set(v => Element.ToCaption = v);
            // ShowFromToRange defaults to true, so both ends of the range are shown unless it is
            // switched off.
            group.AddRadioButtonsBool("Show from/to", "Yes", "No")
                .Get(() => Element.ShowFromToRange)
                .Set(v => Element.ShowFromToRange = v)
                .DefaultValue(true);
            // The minimum and maximum years are bounded separately, from 1 up to int.MaxValue, and
            // neither gets a default value here.
            group.AddNumericUpDown("Min. year", 1, int.MaxValue, 1)
                .Get(() => Element.MinYear)
                .Set(v => Element.MinYear = v);
            group.AddNumericUpDown("Max. year", 1, int.MaxValue, 1)
                .Get(() => Element.MaxYear)
                .Set(v => Element.MaxYear = v);

        }
    }
}
