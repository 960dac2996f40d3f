/*
 * Abstract base for events attached to a workflow activity, for example a user task's on-created
 * event; subclasses supply Check.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

[ModelClass("Workflows", "UserTaskEvent", SdkName = "Workflows$UserTaskEvent")]
public abstract class UserTaskEvent : DocumentObject<WorkflowActivity>
{
	protected UserTaskEvent(WorkflowActivity container) : base(container) { }

	public abstract void Check(IProblems problems);
}
