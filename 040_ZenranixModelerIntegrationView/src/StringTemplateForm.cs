/*
 * Describes a 700-wide form titled "Location" for one string template, whose controls all come
 * from a TemplateFormPart that the constructor builds around that template.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	public class StringTemplateForm : Zenranix.Modeler.UIFramework.DefaultFormSpec
	{
		private readonly TemplateFormPart templateFormPart;

		public StringTemplateForm(StringTemplate stringTemplate)
		{
			this.templateFormPart = new TemplateFormPart(stringTemplate);
		}

		public override string Title
		{
			get
			{
				return "Location";
			}
		}

		public override int Width
		{
			get
			{
				return 700;
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The part adds its controls to the given group, with useEto set to true.
			this.templateFormPart.CollectControls(grp, useEto: true);
		}
	}
}
