/*
 * Property form for a start-workflow activity: one General group box holding a Caption text box,
 * read from and written to the element's Caption. OK handling is left to the base form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Common;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public class StartWorkflowActivityForm : DocumentObjectForm<StartWorkflowActivity>
	{
		public StartWorkflowActivityForm([NotNull] StartWorkflowActivity element) : base(element)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddGroupBox("General")
			   .AddTextBox("Caption")
			   .Get(() => Element.Caption)
			   .Set(v => Element.Caption = v);
		}
	}
}
