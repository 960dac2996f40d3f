/*
 * A concrete user task created inside a Flow; it adds only its help page name to what
 * UserTaskActivity provides.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

[UINameAttribute("User task")]
[ModelClass("Workflows", "SingleUserTaskActivity", SdkName = "Workflows$SingleUserTaskActivity")]
public sealed class SingleUserTaskActivity : UserTaskActivity
{
	public override string GetHelpPageName()
	{
		return "user-task";
	}

	public SingleUserTaskActivity(Flow container) : base(container) { }
}
