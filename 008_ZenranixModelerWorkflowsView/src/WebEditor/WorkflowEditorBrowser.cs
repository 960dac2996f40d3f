/*
 * Wraps a browser taken from the web editor pool to show one workflow: it posts the workflow's ID
 * in an open_workflow message and posts it again whenever the browser reloads.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.WebEditors.Pool;
using System.Timers;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.View.WebEditor {
	public class WorkflowEditorBrowser {
		private readonly WebEditorBrowser browser;
		private Model.Workflow document;
		public WorkflowEditorBrowser(IWebEditorBrowserPool pool) {
			browser = (WebEditorBrowser) pool.GetBrowser();
			browser.OnReload += OnBrowserReload;
		}

		public void OpenWorkflow(Model.Workflow workflow) {
			// Keeping the workflow lets OnBrowserReload post the same ID again; before any
			// workflow is opened, a reload sends nothing.
			this.document = workflow;
			browser.PostMessage("open_workflow", workflow.ID.ToString());
		}

		public void Dispose() {
			browser.Dispose();
		}

		private void OnBrowserReload() {
			if (document != null) {
				browser.PostMessage("open_workflow", document.ID.ToString());
			}
		}

		/// <summary>
		/// Each read creates a new ElementHost that fills its parent and holds the browser control.
		/// </summary>
		public Control Control => new ElementHost {
			Child = browser.GetControl(),
			Dock = DockStyle.Fill
		};
	}
}
