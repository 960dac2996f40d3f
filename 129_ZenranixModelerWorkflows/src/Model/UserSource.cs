/*
 * Abstract base for how a workflow activity chooses its users; subclasses supply Check, and
 * GetWorkflow reaches the workflow through the containing activity.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

[ModelClass("Workflows", "UserSource", SdkName = "Workflows$UserSource")]
public abstract class UserSource : DocumentObject<WorkflowActivity>, IWorkflowElement
{
	public abstract void Check(IProblems problems);

	public Workflow GetWorkflow()
	{
		return Container.GetWorkflow();
	}

	protected UserSource(WorkflowActivity container) : base(container) { }
}
