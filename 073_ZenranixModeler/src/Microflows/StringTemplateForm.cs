/*
 * Dialog spec for editing a string template, with the given title and a width of 700. It hands
 * control building to a TemplateFormPart that wraps the template.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows
{
	public class StringTemplateForm : DefaultFormSpec
	{
		private readonly TemplateFormPart templateFormPart;

		public StringTemplateForm(StringTemplate stringTemplate, string title)
		{
			Title = title;

			templateFormPart = new TemplateFormPart(stringTemplate);
		}

		public override string Title { get; }
		public override int Width => 700;

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			templateFormPart.CollectControls(grp);
		}
	}

}
