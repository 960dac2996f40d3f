/*
 * Abstract base for how a multi-user task decides it is complete; subclasses supply Check.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

[ModelClass("Workflows", "UserTaskCompletionCriteria", SdkName = "Workflows$UserTaskCompletionCriteria")]
public abstract class UserTaskCompletionCriteria : DocumentObject<IDocumentObject>
{
	public MultiUserTaskActivity MultiUserTask
	{
		// A cast that gives null when the container is not a MultiUserTaskActivity; the subclass
		// checks read it without testing for null.
		get { return Container as MultiUserTaskActivity; }
	}

	protected UserTaskCompletionCriteria(IDocumentObject container) : base(container) { }

	internal abstract void Check(IProblems problems);
}
