/*
 * Pairs a view for start-workflow activities, whose properties open a StartWorkflowActivityForm,
 * with a service provider that creates that view.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public class StartWorkflowActivityView : WorkflowElementView<StartWorkflowActivity>
	{
		public StartWorkflowActivityView(StartWorkflowActivity element) : base(element)
		{
		}

		public override IDocumentObjectForm GetProperties()
		{
			return new StartWorkflowActivityForm(Element);
		}
	}
	
	/// <summary>
	/// Registered as a service so that each start-workflow activity gets the view above.
	/// </summary>
	[Service]
	public class StartWorkflowActivityViewProvider : WorkflowElementViewProvider<StartWorkflowActivity>
	{
		protected override WorkflowElementView<StartWorkflowActivity> CreateView(StartWorkflowActivity element)
		{
			return new StartWorkflowActivityView(element);
		}
	}
}
