/*
 * Lets the user pick a web service operation from the project's imported web services, with an
 * HTML preview of the selected operation. The constructor puts a WsdlTreeModel over the project
 * into the tree and preselects the operation named by the file id, service name and operation
 * name. Select (or a left double-click) stores the selected node's tag and closes with OK, None
 * stores null and closes with OK, and New adds an imported web service document to the selected
 * node's module. Callers read SelectedOperation after the dialog returns.
 */
using System;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public partial class SelectOperationForm : ModelerForm
	{
		/// <summary>
		/// Kept so btnNew can tell the tree that a module's children changed.
		/// </summary>
		private readonly WsdlTreeModel model;
		/// <summary>
		/// Null after None, after Cancel, or when nothing was chosen.
		/// </summary>
		private object selectedObject;
		private readonly IHasContext context;

		public SelectOperationForm(IHasContext context, ImportedWebServiceIdentifier wsdlFileId, string serviceName,
			string operationName)
		{
			this.context = context;

			// The controls must exist before the model is assigned, and the model must be set
			// before SelectOperation, because FindNodeByTag searches the nodes built from it.
			InitializeComponent();

			this.model = new WsdlTreeModel(context.GetProject(), null);
			trvOperations.Model = model;

			SelectOperation(wsdlFileId, serviceName, operationName);
		}

		public OperationInfo SelectedOperation
		{
			// The cast holds because selectedObject is set only by an enabled Select (operation
			// nodes only) or by None (null).
			get { return (OperationInfo)selectedObject; }
		}

		/// <summary>
		/// Each lookup that finds nothing returns quietly, so a null id, an unresolved document, an
		/// unknown service or operation, or a missing node leaves the tree without a selection.
		/// </summary>
		private void SelectOperation(ImportedWebServiceIdentifier wsdlFileId, string serviceName, string operationName)
		{
			ImportedWebService importedWebService = (wsdlFileId == null)
				? null
				: IdentifierUtil.Resolve(wsdlFileId, context);
			if (importedWebService == null)
			{
				return;
			}
			OperationInfo operation = importedWebService.FindOperation(serviceName, operationName);
			if (operation == null)
			{
				return;
			}
			TreeNodeAdv node = trvOperations.FindNodeByTag(operation);
			if (node == null)
			{
				return;
			}

			// Selecting raises SelectionChanged, which fills the preview and enables Select.
			node.IsSelected = true;
			trvOperations.EnsureVisible(node);
		}

		private void trvOperations_SelectionChanged(object sender, EventArgs e)
		{
			// Disabled first so that modules, documents, services or an empty selection leave
			// Select off.
			btnSelect.Enabled = false;
			object tag = trvOperations.SelectedNode == null ? null : trvOperations.SelectedNode.Tag;
			OperationInfo operation = tag as OperationInfo;
			if (operation != null)
			{
				OperationHtmlBuilder builder = new OperationHtmlBuilder();
				webOperationInfo.DocumentText = builder.GetHtmlDescription(operation);
				btnSelect.Enabled = true;
			}
			else
			{
				webOperationInfo.Navigate("about:blank");
			}
		}

		private void trvOperations_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// Selecting first lets SelectionChanged set Select's enabled state before PerformClick
			// goes through the button.
			e.Node.IsSelected = true;
			btnSelect.PerformClick();
		}

		private void SelectObject(object parameter)
		{
			selectedObject = parameter;
			// DialogResult is set before Close, so both Select and None end the dialog with OK.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			SelectObject(trvOperations.SelectedNode.Tag);
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			Module module = null;
			if (trvOperations.SelectedNode != null)
			{
				TreePath path = trvOperations.GetPath(trvOperations.SelectedNode);
				// The first node of the path is the root of the selected branch, which is expected
				// to be a module.
				module = path.FirstNode as Module;
			}
			if (module == null)
			{
				Dialogs.Info("Please select a module.");
				return;
			}

			ImportedWebService newDocument = module.CreateAndSaveDocument<ImportedWebService>(null, null);
			if (newDocument == null)
			{
				return;
			}

			DocumentUtil.Edit(newDocument, null, true);
			// Refreshes only that module's branch so the new document shows in the tree.
			model.RaiseStructureChanged(module);
		}

		private void btnNone_Click(object sender, EventArgs e)
		{
			SelectObject(null);
		}
	}
}
