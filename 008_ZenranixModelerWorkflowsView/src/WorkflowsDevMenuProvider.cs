/*
 * Adds a Workflows entry to the developer menu whose only item builds a demo workflow in the open
 * project. The demo has a start activity joined by one flow to an end activity, is created inside
 * one undo action on the first user module, and is followed by a structure-changed notification on
 * the project.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using ToolStripItem = System.Windows.Forms.ToolStripItem;
using Keys = System.Windows.Forms.Keys;

namespace Zenranix.Modeler.Workflows.View {
	[Service]
	public class WorkflowsDevMenuProvider : IDevMenuProvider {
		private readonly IProjectManager manager;
		public WorkflowsDevMenuProvider(IProjectManager manager) {
			this.manager = manager;
		}

		public IEnumerable<ToolStripItem> CreateItems() {
			// ToArray runs the lazy sub-item sequence so the submenu receives concrete items.
			yield return new ToolStripMenuItem("Workflows", null, CreateSubItems().ToArray());
		}

		private IEnumerable<ToolStripItem> CreateSubItems() {
			yield return DevMenuPlugin.CreateItem("Create demo workflow", Keys.None, CreateDemoWorkflow);
		}

		private void CreateDemoWorkflow() {
			IProject project = manager.Project;
			if (project == null) {
				return;
			}
			// First throws InvalidOperationException if the project has no user module.
			IModule module = project.GetModules(ModuleCategory.UserModule).First();
			UndoManager.JustDo(module, () => {
				var workflow = new Model.Workflow(module, "TestWorkflow", true) {
					ContextEntityId = EntityIdentifier.FromString(module.Name + ".ExpenseContext")
				};
				var start = new StartWorkflowActivity(workflow, "Start");
				var end = new EndWorkflowActivity(workflow, "End");
				workflow.Activities.Add(start);
				workflow.Activities.Add(end);
				var flow = new Flow(workflow) {
					From = start,
					To = end
				};
				workflow.Flows.Add(flow);

				module.AddDocument(workflow, true, false, true);
			});
			project.RaiseStructureChanged();
		}
	}
}
