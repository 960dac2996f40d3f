/*
 * Turns an IFormsControlSpec into a titled form spec. Collection is delegated to the control spec,
 * with the form passed as its host, and all other settings keep the DefaultFormSpec defaults.
 */
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Utility.UIFramework.Forms
{
	public class FormSpecFromControlSpec : DefaultFormSpec
	{
		private readonly IFormsControlSpec controlSpec;
		private readonly string title;
		public FormSpecFromControlSpec(IFormsControlSpec controlSpec, string title)
		{
			this.controlSpec = controlSpec;
			this.title = title;
		}
		public override string Title
		{
			get { return title; }
		}
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			controlSpec.CollectControls(grp, uiForm);
		}
	}
}
