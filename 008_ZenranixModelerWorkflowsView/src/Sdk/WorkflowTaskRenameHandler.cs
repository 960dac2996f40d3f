/*
 * Renames a workflow task by passing the new name to the task's own refactoring rename in normal
 * action mode and returning its result.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.WebEditors.ModelServer;

namespace Zenranix.Modeler.Workflows.View.Sdk
{
	[Service]
	public class WorkflowTaskRenameHandler : SdkRenameHandler<WorkflowTask>
	{
		protected override bool Rename(WorkflowTask element, string newName)
		{
			return element.RefactorRename(newName, ActionMode.Normal);
		}
	}
}
