/*
 * Builds the property editor for a report date-range field, adding a caption text box and a type
 * combo box, each bound to the element through getter and setter lambdas.
 */
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.Projects;


namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
	[Form(typeof(ReportDateRangeField))]
	internal class ReportDateRangeFieldForm : CommonForm<ReportDateRangeField>
	{
		public ReportDateRangeFieldForm(ReportDateRangeField element)
			: base(element) {}

		public bool IsEtoConverted
		{
			get { return true; }
		}

		protected override void CollectGeneralControls(IGroup group)
		{
         group.AddTextBox(LABEL_LABEL)
            .Get(() => Element.Caption)
            .Set(v => Element.Caption = v);

         group.AddComboBoxEnum<DateRangeFieldEnum>("Type")
            .Get(() => Element.Type)
            .Set(v => Element.Type = v);

			// Called last, so the base form's general controls are added after the caption and
			// type controls.
			base.CollectGeneralControls(group);
		}
	}
}
