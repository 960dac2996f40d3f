/*
 * Service that supplies a FlowView for each flow element it is given.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	[Service]
	public class FlowViewProvider : WorkflowElementViewProvider<Flow>
	{
		protected override WorkflowElementView<Flow> CreateView(Flow element)
		{
			return new FlowView(element);
		}
	}
}
