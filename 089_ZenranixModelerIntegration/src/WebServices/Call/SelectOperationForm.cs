/*
 * Dialog for picking a web service operation from a tree of the project's imported WSDL documents;
 * the choice is returned through SelectedOperation. The constructor builds the tree and preselects
 * an operation when the given identifier, service name and operation name all resolve. Selecting
 * an operation node shows its HTML description and enables Select. Select, a left double-click or
 * None store the result and close the dialog with OK. New creates a WSDL document in the module of
 * the current selection and refreshes that part of the tree.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	public partial class SelectOperationForm : ModelerForm
	{
		private readonly WsdlTreeModel model;
		private object selectedObject;
	    private readonly IHasContext context;

		public SelectOperationForm(IHasContext context, ImportedWebServiceIdentifier wsdlFileId, string serviceName, string operationName)
		{
		    this.context = context;
		    InitializeComponent();
			// The model is attached to the tree before SelectOperation runs, because that step
			// searches the tree's nodes.
			model = new WsdlTreeModel(context.GetProject(), null);
			trvOperations.Model = model;
            SelectOperation(wsdlFileId, serviceName, operationName);
		}

		public OperationInfo SelectedOperation
		{
			// Null after None is pressed or before anything is chosen.
			get { return (OperationInfo)selectedObject; }
		}

        /// <summary>
        /// Each lookup step returns quietly on a null result, leaving the tree with no preselected
        /// node.
        /// </summary>
        private void SelectOperation(ImportedWebServiceIdentifier wsdlFileId, string serviceName, string operationName)
        {
            ImportedWebService wsdlFile = wsdlFileId == null ? null : wsdlFileId.Resolve(context);
            if (wsdlFile == null) return;
            OperationInfo operationInfo = wsdlFile.FindOperation(serviceName, operationName);
            if (operationInfo == null) return;
            var node = trvOperations.FindNodeByTag(operationInfo);
            if (node == null) return;
            node.IsSelected = true;
            trvOperations.EnsureVisible(node);
        }

		private void trvOperations_SelectionChanged(object sender, EventArgs e)
		{
		    // Disabled first so that only a node whose tag is an OperationInfo enables it again;
		    // any other node blanks the description pane.
		    btnSelect.Enabled = false;
		    OperationInfo operationInfo = trvOperations.SelectedNode == null ? null : trvOperations.SelectedNode.Tag as OperationInfo;
		    if (operationInfo != null)
            {
                OperationHtmlBuilder builder = new OperationHtmlBuilder();
                webOperationInfo.DocumentText = builder.GetHtmlDescription(operationInfo);
				btnSelect.Enabled = true;
			}
			else
            {
                webOperationInfo.Navigate("about:blank");
			}
		}

		private void trvOperations_NodeMouseDoubleClick(object sender, Aga.Controls.Tree.TreeNodeAdvMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				e.Node.IsSelected = true;
				// PerformClick does nothing while btnSelect is disabled, so double-clicking a node
				// that is not an operation leaves the dialog open.
				btnSelect.PerformClick();
			}
		}

		private void SelectObject(object parameter)
		{
			selectedObject = parameter;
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
                var path = trvOperations.GetPath(trvOperations.SelectedNode);
                // Only the first node of the selection's path is tried as the module; if it is not
                // a Module, the user is asked to pick one.
                module = path.FirstNode as Module;
		    }
            if (module == null)
            {
                Dialogs.Info("Please select a module.");
                return;
            }
			ImportedWebService document = module.CreateAndSaveDocument<ImportedWebService>(null);
			if (document != null)
			{
				DocumentUtil.Edit(document, null, true);
				// Tells the tree that the module's structure changed so that the new document
				// shows up.
				model.RaiseStructureChanged(module);
			}
		}

		private void btnNone_Click(object sender, EventArgs e)
		{
			SelectObject(null);
		}
	}
}
