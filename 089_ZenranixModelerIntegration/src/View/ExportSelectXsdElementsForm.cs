/*
 * Lets the user choose the XSD source of an export mapping, either an XML schema with a root
 * element or a web service operation with a request part, and then pick elements in a checkable
 * tree. The constructor copies the mapping's current source into the controls, and every change of
 * source, root element or request part rebuilds the tree through UpdateTree. The chosen operation
 * is held in three fields that GetOperationFromUI resolves against the mapping on each call. On OK
 * the source and the tree are validated, and CommitChanges writes a freshly generated root element
 * and the chosen source back into the mapping, clearing the fields of the other source kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Properties;
using Element = Zenranix.Modeler.Integration.XmlSchemas.Element;

namespace Zenranix.Modeler.Integration.View
{
	public partial class ExportSelectXsdElementsForm : ModelerForm
	{
		/// <summary>
		/// Edited in place, and only by CommitChanges; cancelling the dialog leaves it untouched.
		/// </summary>
		private readonly ExportMapping mapping;
		/// <summary>
		/// Together with the two names below, this identifies the selected operation; a null id
		/// means no operation is selected.
		/// </summary>
		private ImportedWebServiceIdentifier importedWebServiceId;
		private string currentServiceName;
		private string currentOperationName;

		public ExportSelectXsdElementsForm(ExportMapping mapping)
		{
			InitializeComponent();
			toolStrip.Renderer = new ToolStripProfessionalRenderer(new CustomProfessionalColors());
			this.mapping = mapping;
			InitGUI();
		}

		/// <summary>
		/// Replaced by each UpdateTree that finds a root element; btnExpandAll_Click only uses it
		/// while trvElements has a model.
		/// </summary>
		private SchemaTreeView SchemaTreeView { get; set; }

		private void InitGUI()
		{
			if (mapping.ImportedWebServiceId != null)
			{
				// Setting Checked raises rad_CheckedChanged before the fields below are set, so
				// the tree built there is empty and is rebuilt later.
				radWebServiceOperation.Checked = true;
				importedWebServiceId = mapping.ImportedWebServiceId;
				currentServiceName = mapping.ServiceName;
				currentOperationName = mapping.OperationName;
				txtWebServiceOperation.Text = importedWebServiceId != null 
                    ? string.Format("'{0}' in {1}", currentOperationName, importedWebServiceId) 
                    : "";
				// Selecting the stored request part raises cmbRequestPart_SelectedIndexChanged,
				// which builds an all-checked tree.
				UpdateRequestParts(mapping.IsHeader, mapping.ParameterName.CreateXmlQualifiedName(), mapping.ParameterTypeName.CreateXmlQualifiedName());
			}
			else
			{
				// Concatenating with "" turns a null schema id into an empty string.
				txtXmlSchema.Text = "" + mapping.XmlSchemaId;
				UpdateRootElements(mapping.XsdRootElementName);
			}
			// Runs last with checkAll false, so the tree shows what the mapping holds rather than
			// the all-checked trees built by handlers raised during setup.
			UpdateTree(false);
		}

		/// <summary>
		/// Shared by both radio buttons, so one switch can run it once per button; each run
		/// rebuilds the tree with the root checked.
		/// </summary>
		private void rad_CheckedChanged(object sender, EventArgs e)
		{
            bool useSchema = radXmlSchema.Checked;
            txtXmlSchema.Enabled = btnSelectXmlSchema.Enabled = cmbRootElement.Enabled = useSchema;
            txtWebServiceOperation.Enabled = btnSelectWsdlFile.Enabled = cmbRequestPart.Enabled = !useSchema;
			UpdateTree(true);
		}

		private void btnSelectXmlSchema_Click(object sender, EventArgs e)
		{
			var defaultSelection = XmlSchemaIdentifier.FromString(txtXmlSchema.Text).ApplyResolve(mapping);
			var selectedSchema = CommonSelectors.SelectDocument(mapping, defaultSelection, true, null);
			// Having no value leaves everything as it was; a value of null clears the schema text.
			if (selectedSchema.HasValue)
			{
				var schema = selectedSchema.Value;
                txtXmlSchema.Text = (schema == null ? "" : schema.Identifier.ToString());
				// No name matches "", so the first root element gets selected.
				UpdateRootElements("");
				UpdateTree(true);
			}
		}

		/// <summary>
		/// Refills the combo with the schema's root elements and selects the one whose qualified
		/// name string equals the argument, otherwise the first; with no resolvable schema the tree
		/// is emptied.
		/// </summary>
		private void UpdateRootElements(string selectedRootElementName)
		{
			cmbRootElement.Items.Clear();
			MxXmlSchema mxXmlSchema = GetXmlSchemaFromUI();
			if (mxXmlSchema == null)
			{
				trvElements.Model = null;
				return;
			}
			foreach (Element rootElement in mapping.GetSchemaRootElements(mxXmlSchema))
			{
				cmbRootElement.Items.Add(rootElement);
				if (rootElement.QualifiedName.ToString() == selectedRootElementName)
					cmbRootElement.SelectedItem = rootElement;
			}
			if (cmbRootElement.SelectedIndex < 0 && cmbRootElement.Items.Count > 0)
				cmbRootElement.SelectedIndex = 0;
		}

		private void btnSelectWsdlFile_Click(object sender, EventArgs e)
		{
			using (var dialog = new SelectOperationForm(mapping, importedWebServiceId, currentServiceName, currentOperationName))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					OperationInfo operation = dialog.SelectedOperation;
					// The web service id is taken three container levels above the operation, and
					// the service name from its direct container.
					importedWebServiceId = (operation == null ? null : operation.Container.Container.Container.Identifier);
					currentServiceName = (operation == null ? "" : operation.Container.Name);
					currentOperationName = (operation == null ? "" : operation.Name);
                    txtWebServiceOperation.Text = importedWebServiceId != null
                        ? string.Format("'{0}' in {1}", currentOperationName, importedWebServiceId)
                        : "";
					// Empty names match no item, so the first request part is selected.
					UpdateRequestParts(false, XmlQualifiedName.Empty, XmlQualifiedName.Empty);
					UpdateTree(true);
				}
			}
		}

		/// <summary>
		/// Item order is header request element, body request element, non-primitive header
		/// parameters, non-primitive body parameters, with a separator before each parameter group
		/// when items already exist. Example: a body request element plus two body parameters p1
		/// and p2 give [body, separator, p1, p2]. The stored part is preselected if it matches on
		/// header flag, name and type name; otherwise the first item is.
		/// </summary>
		private void UpdateRequestParts(bool isHeader, XmlQualifiedName parameterName, XmlQualifiedName parameterTypeName)
		{
			cmbRequestPart.Items.Clear();
			var operation = GetOperationFromUI();
			if (operation == null)
			{
				trvElements.Model = null;
				return;
			}
			var items = new List<ExportRequestPartItem>();
			AddRequestPartItem(items, operation, true);
			AddRequestPartItem(items, operation, false);
			AddParameterItems(items, operation, true);
			AddParameterItems(items, operation, false);
			cmbRequestPart.Items.AddRange(items.Cast<object>().ToArray());
			cmbRequestPart.SelectedItem = items.FirstOrDefault(item => item.IsHeader == isHeader && item.ParameterName == parameterName
			                                                           && item.ParameterTypeName == parameterTypeName) ??
			                              items.FirstOrDefault();
		}

		private static void AddRequestPartItem(List<ExportRequestPartItem> items, OperationInfo operation, bool isHeader)
		{
			if (operation.GetRequestElement(isHeader) != null)
				items.Add(new ExportRequestPartItem(isHeader));
		}

		private static void AddParameterItems(List<ExportRequestPartItem> items, OperationInfo operation, bool isHeader)
		{
			var parameters = operation.GetComplexParameters(isHeader).Where(p => !p.IsPrimitive).ToList();
			if (parameters.Count == 0)
				return;
			// Adding the separator only after existing items keeps Items[0] a real entry, which
			// cmbRequestPart_SelectedIndexChanged relies on.
			if (items.Count > 0)
				items.Add(new ExportRequestPartItem());
			items.AddRange(parameters.Select(p => new ExportRequestPartItem(isHeader, p.ParameterName, p.ParameterTypeName)));
		}


		private void cmbRequestPart_SelectedIndexChanged(object sender, EventArgs e)
		{
			ExportRequestPartItem item = (ExportRequestPartItem) cmbRequestPart.SelectedItem;
			if (item == null)
				return;
			// A separator cannot stay selected; jumping to the first item raises this handler
			// again, which then rebuilds the tree.
			if (item.IsSeparator)
			{
				cmbRequestPart.SelectedItem = cmbRequestPart.Items[0];
				return;
			}
			UpdateTree(true);
		}

		private MxXmlSchema GetXmlSchemaFromUI()
		{
			XmlSchemaIdentifier id = XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
            return id.ApplyResolve(mapping);
		}

		private OperationInfo GetOperationFromUI()
		{
			var service = importedWebServiceId.ApplyResolve(mapping);
		    return service == null ? null : service.FindOperation(currentServiceName, currentOperationName);
		}

		/// <summary>
		/// An item with an empty parameter name stands for the whole header or body request
		/// element; otherwise the named complex parameter is used, and only if its element is an
		/// object type.
		/// </summary>
		private Element GetWsdlRootExportElement()
		{
			if (importedWebServiceId == null)
				return null;
			OperationInfo operation = GetOperationFromUI();
			if (operation == null)
				return null;
			ExportRequestPartItem item = (ExportRequestPartItem) cmbRequestPart.SelectedItem;
		    if (item == null)
		        return null;
			if (item.ParameterName == XmlQualifiedName.Empty)
			{
				return operation.GetRequestElement(item.IsHeader);
			}
			ComplexParameterInfo parameter = operation.FindComplexParameter(item.ParameterName, item.ParameterTypeName, item.IsHeader);
			if (parameter == null || parameter.Element == null || !parameter.Element.IsObjectType)
				return null;
			return parameter.Element;
		}

		private Element GetRootElementFromUI()
		{
		    return radXmlSchema.Checked 
                ? cmbRootElement.SelectedItem as Element 
                : GetWsdlRootExportElement();
		}

		private void cmbRootElement_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateTree(true);
		}

		/// <summary>
		/// Clears the model first so that any failed lookup leaves an empty tree. With checkAll the
		/// root is checked; otherwise the nodes present in the mapping's current root element are
		/// checked.
		/// </summary>
		private void UpdateTree(bool checkAll)
		{
			trvElements.Model = null;
			Element element = GetRootElementFromUI();
			if (element == null)
				return;
			SchemaNodeViewModel rootNode = new SchemaNodeViewModel(element);
			rootNode.IsExpanded = true;
			if (checkAll)
				rootNode.IsChecked = true;
			else if (mapping.RootElement != null)
				CheckNodesThatAreCurrentlyInMapping(rootNode, mapping.RootElement);

			SchemaTreeViewModel viewModel = new SchemaTreeViewModel(rootNode);
			SchemaTreeView = new SchemaTreeView(viewModel, trvElements);
			trvElements.Model = SchemaTreeView;
			// Runs only after the model is attached, because it walks the TreeNodeAdv nodes that
			// the control creates from it.
			ExpandCheckedNodes(trvElements.Root.Children);
			// The tree stays in place after this error; btnOK_Click does not check this flag.
			if (!element.SchemaType.SupportedByExport)
				Dialogs.Error("The selected element is not supported in Domain-to-XML mappings.");
		}

		/// <summary>
		/// Walks the mapping element and the tree in parallel; a mapping child with no equivalent
		/// node yields null and that branch stops.
		/// </summary>
		private static void CheckNodesThatAreCurrentlyInMapping(SchemaNodeViewModel node, ExportMappingElement element)
		{
			if (node == null)
				return;

			node.IsChecked = true;
			node.IsExpanded = true;
			var elementContainer = element as IExportMappingElementContainer;
			if (elementContainer != null)
			{
				foreach (ExportMappingElement child in elementContainer.Children)
				{
					var childNode = GetEquivalentSchemaTreeNode(node, child);
					CheckNodesThatAreCurrentlyInMapping(childNode, child);
				}
			}
		}

		private static SchemaNodeViewModel GetEquivalentSchemaTreeNode(SchemaNodeViewModel treeNodeContainer, ExportMappingElement exportMappingElement)
		{
			return treeNodeContainer.Children.FirstOrDefault(child => exportMappingElement.IsEquivalentTo(child.Element));
		}


		/// <summary>
		/// Returns true when any given node or loaded descendant is checked. With LoadOnDemand set,
		/// expanding a node is what fills treeNode.Children, so it expands first and collapses
		/// again when nothing below is checked; a checked node does not keep itself expanded.
		/// </summary>
		private static bool ExpandCheckedNodes(IEnumerable<TreeNodeAdv> treeNodes)
		{
			bool givenTreeNodesContainCheckedNodes = false;
			foreach (TreeNodeAdv treeNode in treeNodes)
			{
			    var view = (SchemaNodeView) treeNode.Tag;
				if (view.IsChecked)
					givenTreeNodesContainCheckedNodes = true;
				if (view.AreChildrenKnown)
				{
					treeNode.Expand();
					if (ExpandCheckedNodes(treeNode.Children))
						givenTreeNodesContainCheckedNodes = true;
					else
						treeNode.Collapse();
				}
			}
			return givenTreeNodesContainCheckedNodes;
		}

		private void btnExpandAll_Click(object sender, EventArgs e)
		{
			if (trvElements.Model == null)
				return;
            SchemaTreeView.ExpandAll(true);
            trvElements.Refresh();
		}

		private void btnCollapseAll_Click(object sender, EventArgs e)
		{
            trvElements.CollapseAll();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (radXmlSchema.Checked)
			{
				// The tree-count check also keeps GetRootSchemaTreeNode's First() from failing on
				// an empty tree.
				if (txtXmlSchema.Text == "" || GetXmlSchemaFromUI() == null || trvElements.Root.Children.Count == 0)
				{
					Dialogs.Error("Please select a valid XML schema.");
					return;
				}
			}
			if (radWebServiceOperation.Checked)
			{
				if (GetWsdlRootExportElement() == null)
				{
					Dialogs.Error("Please select a valid web service operation and request part.");
					return;
				}
			}
			var rootNode = GetRootSchemaTreeNode();
			// Validation runs before CommitChanges, so a failure leaves the mapping unchanged.
			if (!Validate(rootNode.SchemaNodeViewModel))
				return;

			CommitChanges();
			DialogResult = DialogResult.OK;
			Close();
		}

		private SchemaNodeView GetRootSchemaTreeNode()
		{
			return trvElements.Root.Children.Select(node => (SchemaNodeView) node.Tag).First();
		}

		private void CommitChanges()
		{
			// The whole root element is replaced by one generated from the tree's check states.
			var rootNode = GetRootSchemaTreeNode();
			mapping.RootElement = (ExportMappingObjectElement)new ExportMappingGenerator().CreateMappingElement(rootNode.SchemaNodeViewModel, mapping, mapping);
			
			if (radXmlSchema.Checked)
			{
				mapping.XmlSchemaId = XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
				var rootElement = cmbRootElement.SelectedItem as Element;
                // Only an object-type root element name is stored; otherwise an empty string is.
                mapping.XsdRootElementName = rootElement != null && rootElement.IsObjectType 
                    ? rootElement.QualifiedName.ToString() 
                    : string.Empty;
				mapping.ImportedWebServiceId = null;
				mapping.ServiceName = "";
				mapping.OperationName = "";
				mapping.ParameterName = "";
				mapping.IsHeader = false;
			}
			else
			{
				mapping.XmlSchemaId = null;
				mapping.XsdRootElementName = "";
				mapping.ImportedWebServiceId = importedWebServiceId;
				mapping.ServiceName = currentServiceName;
				mapping.OperationName = currentOperationName;
				// Not null here, because btnOK_Click required GetWsdlRootExportElement, which
				// needs a selected item, to succeed.
				ExportRequestPartItem item = (ExportRequestPartItem) cmbRequestPart.SelectedItem;
				mapping.ParameterName = item.ParameterName.ToString();
				mapping.ParameterTypeName = item.ParameterTypeName.ToString();
				mapping.IsHeader = item.IsHeader;
			}
		}

		/// <summary>
		/// Depth-first; All stops at the first failing child, so only one error is shown. Children
		/// are visited only when already known, so unloaded subtrees are not forced to load.
		/// </summary>
		private static bool Validate(SchemaNodeViewModel xsdNode)
		{
			if (!ValidateSelf(xsdNode))
				return false;
            return !xsdNode.AreChildrenKnown || xsdNode.Children.All(Validate);
		}

		/// <summary>
		/// Only unchecked nodes are tested, by asking each whether it may be unchecked.
		/// </summary>
		private static bool ValidateSelf(SchemaNodeViewModel xsdNode)
		{
			if (!xsdNode.IsChecked)
			{
				var uncheckResult = xsdNode.CanUncheck();
				if (uncheckResult.Failed)
				{
					Dialogs.Error(string.Format("Element {0} cannot be unchecked, because " + uncheckResult.ErrorMessage, xsdNode.Element.Path));
					return false;
				}
			}
			return true;
		}
	}
}

#region Designer generated code

namespace Zenranix.Modeler.Integration.View
{
	partial class ExportSelectXsdElementsForm
	{
	    /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer's component container along with the form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cmbRootElement = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.trvElements = new Aga.Controls.Tree.TreeViewAdv();
            this.colName = new Aga.Controls.Tree.TreeColumn();
            this.colType = new Aga.Controls.Tree.TreeColumn();
            this.colOccurrence = new Aga.Controls.Tree.TreeColumn();
            this.colNillable = new Aga.Controls.Tree.TreeColumn();
            this.colNamespaceUri = new Aga.Controls.Tree.TreeColumn();
            this.nodeIsChecked = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.nodeName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeType = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeOccurrence = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeNillable = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.nodeNamespaceUri = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.txtXmlSchema = new System.Windows.Forms.TextBox();
            this.btnSelectXmlSchema = new System.Windows.Forms.Button();
            this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
            this.btnExpandAll = new System.Windows.Forms.ToolStripButton();
            this.btnCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.radXmlSchema = new System.Windows.Forms.RadioButton();
            this.radWebServiceOperation = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbRequestPart = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectWsdlFile = new System.Windows.Forms.Button();
            this.txtWebServiceOperation = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.toolStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbRootElement
            // 
            this.cmbRootElement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRootElement.DisplayMember = "LocalName";
            this.cmbRootElement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRootElement.FormattingEnabled = true;
            this.cmbRootElement.Location = new System.Drawing.Point(604, 19);
            this.cmbRootElement.Name = "cmbRootElement";
            this.cmbRootElement.Size = new System.Drawing.Size(273, 21);
            this.cmbRootElement.TabIndex = 4;
            this.cmbRootElement.SelectedIndexChanged += new System.EventHandler(this.cmbRootElement_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(530, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Start at";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(733, 537);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(814, 537);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // trvElements
            // 
            this.trvElements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.trvElements.BackColor = System.Drawing.SystemColors.Window;
            this.trvElements.Columns.Add(this.colName);
            this.trvElements.Columns.Add(this.colType);
            this.trvElements.Columns.Add(this.colOccurrence);
            this.trvElements.Columns.Add(this.colNillable);
            this.trvElements.Columns.Add(this.colNamespaceUri);
            this.trvElements.DefaultToolTipProvider = null;
            this.trvElements.DragDropMarkColor = System.Drawing.Color.Black;
            this.trvElements.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvElements.FullRowSelect = true;
            this.trvElements.LineColor = System.Drawing.SystemColors.ControlDark;
            this.trvElements.LoadOnDemand = true;
            this.trvElements.Location = new System.Drawing.Point(6, 41);
            this.trvElements.Model = null;
            this.trvElements.Name = "trvElements";
            this.trvElements.NodeControls.Add(this.nodeIsChecked);
            this.trvElements.NodeControls.Add(this.nodeName);
            this.trvElements.NodeControls.Add(this.nodeType);
            this.trvElements.NodeControls.Add(this.nodeOccurrence);
            this.trvElements.NodeControls.Add(this.nodeNillable);
            this.trvElements.NodeControls.Add(this.nodeNamespaceUri);
            this.trvElements.SelectedNode = null;
            this.trvElements.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.Multi;
            this.trvElements.ShowNodeToolTips = true;
            this.trvElements.Size = new System.Drawing.Size(871, 399);
            this.trvElements.TabIndex = 1;
            this.trvElements.UseColumns = true;
            // 
            // colName
            // 
            this.colName.Header = "Name";
            this.colName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colName.TooltipText = null;
            this.colName.Width = 400;
            // 
            // colType
            // 
            this.colType.Header = "XML Type";
            this.colType.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colType.TooltipText = null;
            this.colType.Width = 140;
            // 
            // colOccurrence
            // 
            this.colOccurrence.Header = "Occurrence";
            this.colOccurrence.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colOccurrence.TooltipText = null;
            this.colOccurrence.Width = 80;
            // 
            // colNillable
            // 
            this.colNillable.Header = "Nillable";
            this.colNillable.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colNillable.TooltipText = null;
            // 
            // colNamespaceUri
            // 
            this.colNamespaceUri.Header = "Namespace URI";
            this.colNamespaceUri.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colNamespaceUri.TooltipText = null;
            this.colNamespaceUri.Width = 176;
            // 
            // nodeIsChecked
            // 
            this.nodeIsChecked.DataPropertyName = "IsChecked";
            this.nodeIsChecked.LeftMargin = 1;
            this.nodeIsChecked.ParentColumn = this.colName;
            // 
            // nodeName
            // 
            this.nodeName.DataPropertyName = "Name";
            this.nodeName.EditEnabled = false;
            this.nodeName.IncrementalSearchEnabled = true;
            this.nodeName.LeftMargin = 2;
            this.nodeName.ParentColumn = this.colName;
            this.nodeName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // nodeType
            // 
            this.nodeType.DataPropertyName = "Type";
            this.nodeType.EditEnabled = false;
            this.nodeType.IncrementalSearchEnabled = true;
            this.nodeType.LeftMargin = 3;
            this.nodeType.ParentColumn = this.colType;
            this.nodeType.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // nodeOccurrence
            // 
            this.nodeOccurrence.DataPropertyName = "Occurrence";
            this.nodeOccurrence.EditEnabled = false;
            this.nodeOccurrence.IncrementalSearchEnabled = true;
            this.nodeOccurrence.LeftMargin = 3;
            this.nodeOccurrence.ParentColumn = this.colOccurrence;
            this.nodeOccurrence.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // nodeNillable
            // 
            this.nodeNillable.DataPropertyName = "Nillable";
            this.nodeNillable.EditEnabled = false;
            this.nodeNillable.LeftMargin = 0;
            this.nodeNillable.ParentColumn = this.colNillable;
            // 
            // nodeNamespaceUri
            // 
            this.nodeNamespaceUri.DataPropertyName = "Namespace";
            this.nodeNamespaceUri.EditEnabled = false;
            this.nodeNamespaceUri.IncrementalSearchEnabled = true;
            this.nodeNamespaceUri.LeftMargin = 3;
            this.nodeNamespaceUri.ParentColumn = this.colNamespaceUri;
            this.nodeNamespaceUri.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // txtXmlSchema
            // 
            this.txtXmlSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtXmlSchema.Location = new System.Drawing.Point(144, 19);
            this.txtXmlSchema.Name = "txtXmlSchema";
            this.txtXmlSchema.ReadOnly = true;
            this.txtXmlSchema.Size = new System.Drawing.Size(301, 20);
            this.txtXmlSchema.TabIndex = 1;
            // 
            // btnSelectXmlSchema
            // 
            this.btnSelectXmlSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectXmlSchema.Location = new System.Drawing.Point(451, 19);
            this.btnSelectXmlSchema.Name = "btnSelectXmlSchema";
            this.btnSelectXmlSchema.Size = new System.Drawing.Size(64, 20);
            this.btnSelectXmlSchema.TabIndex = 2;
            this.btnSelectXmlSchema.Text = "Select...";
            this.btnSelectXmlSchema.UseVisualStyleBackColor = true;
            this.btnSelectXmlSchema.Click += new System.EventHandler(this.btnSelectXmlSchema_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip.AutoSize = false;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExpandAll,
            this.btnCollapseAll});
            this.toolStrip.Location = new System.Drawing.Point(6, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(871, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Image = global::Zenranix.Modeler.Properties.Resources.ExpandAll;
            this.btnExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(80, 22);
            this.btnExpandAll.Text = "Expand all";
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Image = global::Zenranix.Modeler.Properties.Resources.CollapseAll;
            this.btnCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new System.Drawing.Size(87, 22);
            this.btnCollapseAll.Text = "Collapse all";
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // radXmlSchema
            // 
            this.radXmlSchema.AutoSize = true;
            this.radXmlSchema.Checked = true;
            this.radXmlSchema.Location = new System.Drawing.Point(6, 20);
            this.radXmlSchema.Name = "radXmlSchema";
            this.radXmlSchema.Size = new System.Drawing.Size(87, 17);
            this.radXmlSchema.TabIndex = 0;
            this.radXmlSchema.TabStop = true;
            this.radXmlSchema.Text = "XML schema";
            this.radXmlSchema.UseVisualStyleBackColor = true;
            this.radXmlSchema.CheckedChanged += new System.EventHandler(this.rad_CheckedChanged);
            // 
            // radWebServiceOperation
            // 
            this.radWebServiceOperation.AutoSize = true;
            this.radWebServiceOperation.Location = new System.Drawing.Point(6, 47);
            this.radWebServiceOperation.Name = "radWebServiceOperation";
            this.radWebServiceOperation.Size = new System.Drawing.Size(132, 17);
            this.radWebServiceOperation.TabIndex = 5;
            this.radWebServiceOperation.Text = "Web service operation";
            this.radWebServiceOperation.UseVisualStyleBackColor = true;
            this.radWebServiceOperation.CheckedChanged += new System.EventHandler(this.rad_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cmbRequestPart);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnSelectWsdlFile);
            this.groupBox1.Controls.Add(this.txtWebServiceOperation);
            this.groupBox1.Controls.Add(this.radXmlSchema);
            this.groupBox1.Controls.Add(this.radWebServiceOperation);
            this.groupBox1.Controls.Add(this.btnSelectXmlSchema);
            this.groupBox1.Controls.Add(this.txtXmlSchema);
            this.groupBox1.Controls.Add(this.cmbRootElement);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(883, 73);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "XSD source";
            // 
            // cmbRequestPart
            // 
            this.cmbRequestPart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRequestPart.DisplayMember = "Name";
            this.cmbRequestPart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRequestPart.FormattingEnabled = true;
            this.cmbRequestPart.Location = new System.Drawing.Point(604, 46);
            this.cmbRequestPart.Name = "cmbRequestPart";
            this.cmbRequestPart.Size = new System.Drawing.Size(273, 21);
            this.cmbRequestPart.TabIndex = 9;
            this.cmbRequestPart.SelectedIndexChanged += new System.EventHandler(this.cmbRequestPart_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(530, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Request part";
            // 
            // btnSelectWsdlFile
            // 
            this.btnSelectWsdlFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectWsdlFile.Enabled = false;
            this.btnSelectWsdlFile.Location = new System.Drawing.Point(451, 46);
            this.btnSelectWsdlFile.Name = "btnSelectWsdlFile";
            this.btnSelectWsdlFile.Size = new System.Drawing.Size(64, 20);
            this.btnSelectWsdlFile.TabIndex = 7;
            this.btnSelectWsdlFile.Text = "Select...";
            this.btnSelectWsdlFile.UseVisualStyleBackColor = true;
            this.btnSelectWsdlFile.Click += new System.EventHandler(this.btnSelectWsdlFile_Click);
            // 
            // txtWebServiceOperation
            // 
            this.txtWebServiceOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWebServiceOperation.Enabled = false;
            this.txtWebServiceOperation.Location = new System.Drawing.Point(144, 46);
            this.txtWebServiceOperation.Name = "txtWebServiceOperation";
            this.txtWebServiceOperation.ReadOnly = true;
            this.txtWebServiceOperation.Size = new System.Drawing.Size(301, 20);
            this.txtWebServiceOperation.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.toolStrip);
            this.groupBox2.Controls.Add(this.trvElements);
            this.groupBox2.Location = new System.Drawing.Point(6, 85);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(883, 446);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "XSD elements";
            // 
            // SelectXsdElementsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(895, 566);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "SelectXsdElementsForm";
            this.Text = "Select XSD Elements";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}



		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Shows each root element by its LocalName via DisplayMember.
		/// </summary>
		private ComboBox cmbRootElement;
		private Label label1;
		private Button btnOK;
		private Button btnCancel;
		/// <summary>
		/// Its node controls bind to node view properties by DataPropertyName (IsChecked, Name,
		/// Type, Occurrence, Nillable, Namespace).
		/// </summary>
		private TreeViewAdv trvElements;
		private TreeColumn colName;
		private TreeColumn colType;
		private TreeColumn colOccurrence;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeName;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeType;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeOccurrence;
		private TextBox txtXmlSchema;
		private Button btnSelectXmlSchema;
		private TreeColumn colNamespaceUri;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeNamespaceUri;
		private ToolStripEx toolStrip;
		private ToolStripButton btnExpandAll;
		private ToolStripButton btnCollapseAll;
		private RadioButton radXmlSchema;
		private RadioButton radWebServiceOperation;
		private GroupBox groupBox1;
		private Button btnSelectWsdlFile;
		private TextBox txtWebServiceOperation;
		private GroupBox groupBox2;
		private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeIsChecked;
		private TreeColumn colNillable;
		private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeNillable;
		/// <summary>
		/// Shows each request part item by its Name via DisplayMember.
		/// </summary>
		private ComboBox cmbRequestPart;
		private Label label2;
	}
}
