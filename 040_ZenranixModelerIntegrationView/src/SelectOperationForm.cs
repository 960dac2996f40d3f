/*
 * Shows a dialog where the user picks one web service operation from a tree of the project's
 * imported WSDL documents, with an HTML description of the highlighted operation beside it. The
 * constructor builds the tree through a WsdlTreeModel and preselects the operation given by file
 * identifier, service name and operation name. Typing in the filter box rebuilds the tree from the
 * same model. Select, None and double-click all end in SelectObject, which stores the choice, sets
 * DialogResult to OK and closes. New creates a web service document under the selected module,
 * opens it for editing and then rebuilds the tree with its first operation selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using IContainer = System.ComponentModel.IContainer;

namespace Zenranix.Modeler.Integration.View
{
    public class SelectOperationForm : ModelerForm
    {
        public SelectOperationForm(IHasContext context, ImportedWebServiceIdentifier wsdlFileId, string? serviceName, string? operationName)
        {
            // The context is stored and the icon manager resolved before RefreshTree, which uses
            // both to build the model.
            this.context = context;
            InitializeComponent();
            iconManager = ServiceLocator.Resolve<IIconManager>();
            RefreshTree(wsdlFileId, serviceName, operationName);
        }

        /// <summary>
        /// This is null after None is pressed, even though DialogResult is then OK, and it is also
        /// null when the dialog was cancelled.
        /// </summary>
        public IOperationInfo? SelectedOperation
        {
            get
            {
                return (IOperationInfo?)selectedObject;
            }
        }

        /// <summary>
        /// Each call replaces the model with a new one, so any SearchText set on the previous model
        /// is not carried over.
        /// </summary>
        private void RefreshTree(ImportedWebServiceIdentifier? wsdlFileId, string? serviceName, string? operationName)
        {
            model = new WsdlTreeModel(iconManager, context.GetProject(), null);
            trvOperations.BuildTree(model.GetNodesLegacy(null));
            SelectOperation(wsdlFileId, serviceName, operationName);
        }

        /// <summary>
        /// A null identifier, or a service or operation that cannot be found, passes null to
        /// SetSelectedNodeByObject.
        /// </summary>
        private void SelectOperation(ImportedWebServiceIdentifier? wsdlFileId, string? serviceName, string? operationName)
        {
            IImportedWebService? webService;
            if (wsdlFileId != null)
            {
                webService = IdentifierUtil.Resolve(wsdlFileId, context);
            }
            else
            {
                webService = null;
            }

            IOperationInfo? operation = webService?.FindOperation(serviceName, operationName);
            trvOperations.SetSelectedNodeByObject(operation);
        }

        private void trvOperations_SelectionChanged(object? selectedObject)
        {
            // Select is disabled first, so any selection other than an OperationInfo, including
            // none, leaves it disabled.
            btnSelect.Enabled = false;
            if (selectedObject is OperationInfo)
            {
                var info = selectedObject as OperationInfo;
                var wsdlOperationInfoGenerator = new LegacyOperationHtmlBuilder();
                webOperationInfo.DocumentText = wsdlOperationInfoGenerator.GetHtmlDescription(info);
                btnSelect.Enabled = true;
            }
            else
            {
                webOperationInfo.Navigate("about:blank");
            }
        }

        private void trvOperations_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // This routes a double-click through the Select button, so it follows the same enabled
            // rule and result path as clicking Select.
            btnSelect.PerformClick();
        }

        private void SelectObject(object parameter)
        {
            selectedObject = parameter;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            SelectObject(trvOperations.SelectedObject);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // New acts only when exactly one node is selected; with zero or several selected it
            // silently does nothing.
            if (trvOperations.SelectedNodes.Count() != 1)
                return;
            Node selectedNode = trvOperations.SelectedNodes.Single();
            var module = selectedNode.Object as Module;
            if (module == null)
            {
                Dialogs.Info("Please select a module.");
                return;
            }

            var createdWebService = FolderUtil.CreateAndSaveDocument<ImportedWebService>(module);
            // HasValue is false when no document was created, and the tree is then left unchanged.
            if (createdWebService.HasValue)
            {
                var importedWebService = createdWebService.Value;
                DocumentUtil.Edit(importedWebService);
                trvOperations.RaiseStructureChanged(module);
                // The tree is refreshed so that the new document's root service and its first
                // operation are selected; either name may be null if the description has none.
                IServiceInfo? firstService = importedWebService.WsdlDescription?.RootServiceInfo;
                RefreshTree(importedWebService.Identifier, firstService?.Name, firstService?.Operations.FirstOrDefault()?.Name);
            }
        }

        private void btnNone_Click(object sender, EventArgs e)
        {
            SelectObject(null);
        }

        protected override void OnShown(EventArgs e)
        {
            TxtSearch.Focus();
            base.OnShown(e);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // The text is trimmed, so leading or trailing spaces alone do not change the filter;
            // every keystroke rebuilds the whole tree.
            model.SearchText = TxtSearch.Text.Trim();
            trvOperations.BuildTree(model.GetNodesLegacy(null));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            trvOperations = new Tree();
            nodeIcon = new NodeIcon();
            nodeName = new NodeTextBox();
            panel1 = new Panel();
            label1 = new Label();
            TxtSearch = new BetterTextBox();
            panel2 = new Panel();
            webOperationInfo = new WebBrowser();
            btnNew = new Button();
            btnNone = new Button();
            btnSelect = new Button();
            btnCancel = new Button();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            trvOperations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            trvOperations.BackColor = SystemColors.Window;
            trvOperations.Location = new Point(0, 0);
            trvOperations.Margin = new Padding(5);
            trvOperations.Name = "trvOperations";
            trvOperations.Size = new Size(419, 411);
            trvOperations.ShowFilter = false;
            trvOperations.TabIndex = 0;
            trvOperations.SelectionChanged += new Action<object?>(trvOperations_SelectionChanged);
            trvOperations.MouseDoubleClick += new MouseEventHandler(trvOperations_MouseDoubleClick);
            nodeIcon.DataPropertyName = "Image";
            nodeIcon.LeftMargin = 1;
            nodeIcon.ParentColumn = null;
            nodeName.DataPropertyName = "Name";
            nodeName.EditEnabled = false;
            nodeName.IncrementalSearchEnabled = true;
            nodeName.LeftMargin = 3;
            nodeName.ParentColumn = null;
            nodeName.Trimming = StringTrimming.EllipsisCharacter;
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(label1);
            panel1.Controls.Add(TxtSearch);
            panel1.Location = new Point(16, 4);
            panel1.Margin = new Padding(4);
            panel1.Name = "panel1";
            panel1.Size = new Size(825, 36);
            panel1.TabIndex = 1;
            label1.AutoSize = true;
            label1.Location = new Point(0, 9);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(39, 17);
            label1.TabIndex = 2;
            label1.Text = "Filter";
            TxtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TxtSearch.Location = new Point(47, 5);
            TxtSearch.Margin = new Padding(4);
            TxtSearch.Name = "TxtSearch";
            TxtSearch.Size = new Size(777, 22);
            TxtSearch.TabIndex = 3;
            TxtSearch.TextChanged += new EventHandler(txtSearch_TextChanged);
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel2.Controls.Add(webOperationInfo);
            panel2.Controls.Add(trvOperations);
            panel2.Location = new Point(16, 41);
            panel2.Margin = new Padding(4);
            panel2.Name = "panel2";
            panel2.Padding = new Padding(7, 6, 7, 6);
            panel2.Size = new Size(825, 411);
            panel2.TabIndex = 6;
            webOperationInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            webOperationInfo.Location = new Point(427, 0);
            webOperationInfo.Margin = new Padding(4);
            webOperationInfo.MinimumSize = new Size(27, 25);
            webOperationInfo.Name = "webOperationInfo";
            webOperationInfo.Size = new Size(399, 411);
            webOperationInfo.TabIndex = 2;
            btnNew.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnNew.Location = new Point(525, 459);
            btnNew.Margin = new Padding(4);
            btnNew.Name = "btnNew";
            btnNew.Size = new Size(100, 28);
            btnNew.TabIndex = 7;
            btnNew.Text = "New";
            btnNew.UseVisualStyleBackColor = true;
            btnNew.Click += new EventHandler(btnNew_Click);
            btnNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnNone.Location = new Point(633, 459);
            btnNone.Margin = new Padding(4);
            btnNone.Name = "btnNone";
            btnNone.Size = new Size(100, 28);
            btnNone.TabIndex = 8;
            btnNone.Text = "None";
            btnNone.UseVisualStyleBackColor = true;
            btnNone.Click += new EventHandler(btnNone_Click);
            btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSelect.Enabled = false;
            btnSelect.Location = new Point(417, 459);
            btnSelect.Margin = new Padding(4);
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new Size(100, 28);
            btnSelect.TabIndex = 6;
            btnSelect.Text = "Select";
            btnSelect.UseVisualStyleBackColor = true;
            btnSelect.Click += new EventHandler(btnSelect_Click);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(741, 459);
            btnCancel.Margin = new Padding(4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 28);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            AcceptButton = btnSelect;
            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(857, 498);
            Controls.Add(btnSelect);
            Controls.Add(btnNew);
            Controls.Add(panel2);
            Controls.Add(btnNone);
            Controls.Add(panel1);
            Controls.Add(btnCancel);
            Margin = new Padding(5);
            Name = "SelectOperationForm";
            Text = "Select Web Service Operation";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// This is null until RefreshTree runs in the constructor.
        /// </summary>
        private WsdlTreeModel? model;
        /// <summary>
        /// This holds the object handed to SelectObject: the tree's selected object, or null from
        /// None.
        /// </summary>
        private object? selectedObject;
        private readonly IIconManager iconManager;
        private readonly IHasContext context;
        private IContainer? components;
        private Tree trvOperations;
        private NodeIcon nodeIcon;
        private NodeTextBox nodeName;
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        public BetterTextBox? TxtSearch;
        private WebBrowser webOperationInfo;
        private Button? btnNew;
        private Button? btnNone;
        private Button? btnSelect;
        private Button? btnCancel;
    }
}
