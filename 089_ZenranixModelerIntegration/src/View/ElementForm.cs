/*
 * Lets the user pick where a mapping document's element structure comes from and tick the elements
 * to map in a tree. The source is either an XML schema with a chosen start element, or an imported
 * web service operation; for an export mapping it also includes a request part. The constructor
 * copies the document's current source into the controls and three private fields. Radio, selector
 * and combo events rebuild the tree through UpdateTree, which asks GetRootElementFromUI for the
 * start element. On OK, btnOK_Click validates the source and the ticked nodes, then CommitChanges
 * generates mapping elements from the tree and writes the chosen source back to the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Xml;

namespace Zenranix.Modeler.Integration.View
{
    public class ElementForm : ModelerForm
    {
        /// <summary>
        /// The document being edited. Its IsImport flag switches between response-based import
        /// behaviour and request-based export behaviour throughout the form, and its source fields
        /// are written only in CommitChanges.
        /// </summary>
        private readonly MappingDocument mappingDocument;
        /// <summary>
        /// Working copy of the web service choice, together with the two names below. It is filled
        /// from the document in InitGUI or from SelectOperationForm, resolved by
        /// GetOperationFromUI, and stored back only on OK.
        /// </summary>
        private ImportedWebServiceIdentifier importedWebServiceId;
        private string currentServiceName;
        private string currentOperationName;
        
        /// <summary>
        /// Initializes the form
        /// </summary>
        /// <param name="mappingDocument">The mapping document to edit</param>
        public ElementForm(MappingDocument mappingDocument)
        {
            // The controls must exist before InitGUI reads and sets them, and mappingDocument must
            // be assigned before InitGUI reads it.
            InitializeComponent();
            this.mappingDocument = mappingDocument;
            
            InitGUI();
        }

        private void InitGUI()
        {
            if (mappingDocument.ImportedWebServiceId != null)
            {
                // Checking this radio unchecks radXmlSchema and fires rad_CheckedChanged before
                // the fields below are copied. At that moment no start element can be found, so
                // UpdateTree only clears the view, and the UpdateTree(false) at the end builds the
                // real tree.
                radWebServiceOperation.Checked = true;
                importedWebServiceId = mappingDocument.ImportedWebServiceId;
                currentServiceName = mappingDocument.ServiceName;
                currentOperationName = mappingDocument.OperationName;

                txtWebServiceOperation.Text = importedWebServiceId != null ? string.Format("'{0}' in {1}", currentOperationName, importedWebServiceId ) : "";

                // Only export mappings have a request part. The stored names are turned back into
                // qualified names so UpdateRequestParts can reselect the matching combo entry.
                ExportMapping exportMapping = mappingDocument as ExportMapping;
                if (exportMapping != null)
                {
                    UpdateRequestParts(exportMapping.IsHeader, XmlSchemaUtil.CreateXmlQualifiedName(exportMapping.ParameterName),
                        XmlSchemaUtil.CreateXmlQualifiedName(exportMapping.ParameterTypeName));
                }
            }
            else
            {
                // Concatenating with "" turns a null identifier into an empty text box.
                txtXmlSchema.Text = mappingDocument.MxXmlSchemaId + "";

                // Reselects the stored start element by its qualified name, or falls back to the
                // first one.
                UpdateRootElements(mappingDocument.RootElementName);
            }
            SetCheckedEnabled();
            // False keeps the whole root from being ticked, so the document's existing mapping
            // elements decide which nodes are ticked.
            UpdateTree(false);
        }

        /// <summary>
        /// Both radios share this handler, so it runs once for the radio being unchecked and once
        /// for the one being checked. UpdateTree(true) ticks the new start element.
        /// </summary>
        private void rad_CheckedChanged(object sender, EventArgs e)
        {
            SetCheckedEnabled();
            UpdateTree(true);
        }

        private void SetCheckedEnabled()
        {
            // Schema controls are enabled only in schema mode and web service controls only in
            // operation mode.
            var enabled = radXmlSchema.Checked;

            txtXmlSchema.Enabled = btnSelectXmlSchema.Enabled = cmbRootElement.Enabled = enabled;
            txtWebServiceOperation.Enabled = btnSelectWsdlFile.Enabled = cmbRequestPart.Enabled = !enabled;

            // Import mappings take the operation's response element, so the request part choice
            // does not apply and is hidden.
            if (mappingDocument.IsImport)
            {
                labelRequestPart.Visible = false;
                cmbRequestPart.Visible = false;                
            }
        }

        private void btnSelectXmlSchema_Click(object sender, EventArgs e)
        {
            // The current text is resolved so the selector can open with that schema preselected.
            MxXmlSchema selectedSchema = IdentifierUtil.ApplyResolve((XmlSchemaIdentifier)XmlSchemaIdentifier.FromString(txtXmlSchema.Text), mappingDocument);
            Option<MxXmlSchema> selectedItem = CommonSelectors.SelectDocument(mappingDocument, selectedSchema, true, null, null);
            // No value means the selection was cancelled, so the form is left unchanged.
            if (!selectedItem.HasValue)
            {
                return;
            }
            
            var newSchema = selectedItem.Value;
            // The selected value can be null, which empties the text box.
            txtXmlSchema.Text = newSchema == null ? null : newSchema.Identifier.ToString();
            // An empty name matches no entry, so UpdateRootElements falls back to the first root
            // element.
            UpdateRootElements("");
            UpdateTree(true);
        }

        /// <summary>
        /// Refills the start element combo from the schema's root elements and selects the one
        /// whose qualified name string equals the argument, otherwise index 0. Changing the
        /// selection fires cmbRootElement_SelectedIndexChanged, which rebuilds the tree.
        /// </summary>
        private void UpdateRootElements(string selectedRootElementName)
        {
            cmbRootElement.Items.Clear();

            var schema = GetXmlSchemaFromUI();
            if (schema == null)
            {
                // With no resolvable schema there is no start element, so the tree is cleared.
                elementTreeControl.View = null;
                return;
            }

            IEnumerable<IElement> elements = mappingDocument.GetSchemaRootElements(schema);

            foreach (var rootElement in elements)
            {
                cmbRootElement.Items.Add(rootElement);
                if (rootElement.QualifiedName.ToString() == selectedRootElementName)
                {
                    cmbRootElement.SelectedItem = rootElement;
                }
            }

            if (cmbRootElement.SelectedIndex < 0 && cmbRootElement.Items.Count > 0)
            {
                cmbRootElement.SelectedIndex = 0;
            }
        }

        private void btnSelectWsdlFile_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current choice, and the fields change only when it returns
            // OK.
            using (var form = new SelectOperationForm(mappingDocument, importedWebServiceId, currentServiceName, currentOperationName))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    OperationInfo selectedOperation = form.SelectedOperation;
                    // A null selection clears the identifier and both names, which leaves the
                    // operation unresolvable.
                    importedWebServiceId = selectedOperation == null ? null : selectedOperation.ImportedWebServiceIdentifier;
                    currentServiceName = selectedOperation == null ? "" : selectedOperation.Container.Name;
                    currentOperationName = selectedOperation == null ? "" : selectedOperation.Name;
                    txtWebServiceOperation.Text = selectedOperation == null ? "" : currentOperationName + " in " + importedWebServiceId;

                    // Empty names match no stored part, so the first request part entry is
                    // selected.
                    UpdateRequestParts(false, XmlQualifiedName.Empty, XmlQualifiedName.Empty);
                    UpdateTree(true);
                }
            }
        }

        /// <summary>
        /// Rebuilds the request part combo for export mappings. Entries are added in this order:
        /// header request element, body request element, header complex parameters, then body
        /// complex parameters, with a divider entry before a parameter group when earlier entries
        /// exist. Example: a body element plus body parameters p1 and p2 gives [body element,
        /// divider, p1, p2]. The entry matching all three arguments is selected, otherwise the
        /// first.
        /// </summary>
        private void UpdateRequestParts(bool isHeader, XmlQualifiedName parameterName, XmlQualifiedName parameterTypeName)
        {
            cmbRequestPart.Items.Clear();

            ExportMapping exportMapping = mappingDocument as ExportMapping;
            if (exportMapping == null)
            {
                return;
            }

            var operation = GetOperationFromUI();
            if (operation == null)
            {
                // Without a resolvable operation there are no parts, and the tree control's
                // element tree view is cleared.
                elementTreeControl.ElementTreeView = null;
                return;
            }

            var newItems = new List<MappingRequestPartItem>();
            AddRequestPartItem(newItems, operation, true);
            AddRequestPartItem(newItems, operation, false);
            AddParameterItems(newItems, operation, true);
            AddParameterItems(newItems, operation, false);

            cmbRequestPart.Items.AddRange(newItems.Cast<object>().ToArray());
            // XmlQualifiedName equality compares local name and namespace. Setting SelectedItem
            // fires cmbRequestPart_SelectedIndexChanged, which rebuilds the tree.
            cmbRequestPart.SelectedItem = newItems.FirstOrDefault(item => item.IsHeader == isHeader && item.ParameterName == parameterName && item.ParameterTypeName == parameterTypeName);
            if (cmbRequestPart.SelectedItem == null)
            {
                // This is null when the operation offers no parts. The first entry cannot be a
                // divider, because dividers are only added after other entries.
                cmbRequestPart.SelectedItem = newItems.FirstOrDefault();
            }
        }

        private void AddRequestPartItem(List<MappingRequestPartItem> items, OperationInfo operation, bool isHeader)
        {
            if (operation.GetRequestElement(isHeader) != null)
            {
                items.Add(new MappingRequestPartItem(isHeader));
            }
        }

        private void AddParameterItems(List<MappingRequestPartItem> items, OperationInfo operation, bool isHeader)
        {
            // Primitive parameters get no entry; only parameters that are not primitive can serve
            // as a start element.
            var complexParameters = operation.GetComplexParameters(isHeader).Where(p => !p.IsPrimitive).ToList();
            if (complexParameters.Count == 0)
            {
                return;
            }

            // A divider goes between groups only, so the list cannot begin with one.
            if (items.Count > 0)
            {
                items.Add(new MappingRequestPartItem());
            }
            items.AddRange(complexParameters.Select(p => new MappingRequestPartItem(isHeader, p.ParameterName, p.ParameterTypeName)));
        }

        private void cmbRequestPart_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo holds only MappingRequestPartItem entries, all added by
            // UpdateRequestParts.
            var item = (MappingRequestPartItem)cmbRequestPart.SelectedItem;
            if (item == null)
            {
                return;
            }
            if (item.IsSeparator)
            {
                // Reselecting fires this handler again with a non-divider entry, and that call
                // rebuilds the tree.
                cmbRequestPart.SelectedItem = cmbRequestPart.Items[0]; // default item is not separator
                return;
            }
            UpdateTree(true);
        }

        /// <summary>
        /// Returns null when the text cannot be resolved against the document; btnOK_Click relies
        /// on that null.
        /// </summary>
        private MxXmlSchema GetXmlSchemaFromUI()
        {
            var id = (XmlSchemaIdentifier)XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
            return IdentifierUtil.ApplyResolve(id, mappingDocument);
        }

        /// <summary>
        /// Returns null when no service is chosen, when the identifier does not resolve, or when
        /// FindOperation finds nothing.
        /// </summary>
        private OperationInfo GetOperationFromUI()
        {
            if (importedWebServiceId == null)
            {
                return null;
            }

            var ws = IdentifierUtil.ApplyResolve(importedWebServiceId, mappingDocument);
            if (ws == null)
            {
                return null;
            }

            return ws.FindOperation(currentServiceName, currentOperationName);
        }

        private IElement GetRootElementFromUI()
        {
            if (radXmlSchema.Checked)
            {
                return cmbRootElement.SelectedItem as IElement;
            }

            return GetImportedWebServiceRootElement();
        }

        /// <summary>
        /// Import mappings start at the operation's response element. Export mappings start at the
        /// selected request part: an entry with an empty parameter name means the whole header or
        /// body request element. Otherwise the named complex parameter's element is used, and only
        /// when it is an object type.
        /// </summary>
        private IElement GetImportedWebServiceRootElement()
        {
            if (importedWebServiceId == null)
            {
                return null;
            }

            var operation = GetOperationFromUI();
            if (operation == null)
            {
                return null;
            }

            if (mappingDocument.IsImport)
            {
                return operation.OptimizedResponseElement;
            }

            var item = (MappingRequestPartItem) cmbRequestPart.SelectedItem;
            if (item == null)
            {
                return null;
            }

            if (item.ParameterName == XmlQualifiedName.Empty)
            {
                return operation.GetRequestElement(item.IsHeader);
            }

            var parameter = operation.FindComplexParameter(item.ParameterName, item.ParameterTypeName, item.IsHeader);
            if (parameter == null || parameter.Element == null || !parameter.Element.IsObjectType)
            {
                return null;
            }

            return parameter.Element;
        }

        private void cmbRootElement_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTree(true);
        }

        private void UpdateTree(bool checkRootElement)
        {
            // The view is cleared first, so any early return leaves an empty tree rather than a
            // stale one.
            elementTreeControl.View = null;

            var rootElement = GetRootElementFromUI();
            if (rootElement == null)
            {
                return;
            }
      
            // Automatic inheritance checks and validation are switched on only for export
            // mappings.
            var rootElementNode = new ElementNode(rootElement) { AllowAutoInheritanceCheck = !mappingDocument.IsImport, AllowValidation = !mappingDocument.IsImport };
            ElementTree tree = new ElementTree(rootElementNode);

            elementTreeControl.CreateTreeView(tree);

            // After a user change in an export mapping the whole start element is ticked. Import
            // mappings and the initial load instead restore ticks from the document's existing
            // mapping elements.
            if (checkRootElement && !mappingDocument.IsImport)
            { 
                rootElementNode.CheckAndExpand();
            }
            else
            {
                // expand nodes that are checked (required for XML schemas that have been processed before)
                foreach (var rootMappingElement in mappingDocument.RootMappingElements)
                {
                    InitializeElementNodes(new ElementPath(), new List<ElementNode> { rootElementNode }, rootMappingElement);
                }
            }

            tree.ExpandCheckedNodes();

            // The tree is still shown. The message only warns that export cannot use this start
            // element's type, and btnOK_Click does not check this again.
            if (!mappingDocument.IsImport && !rootElement.SchemaType.SupportedByExport)
            {
                Dialogs.Error("The selected element is not supported in Domain-to-XML mappings.");
            }
        }

        /// <summary>
        /// Ticks tree nodes that match a mapping element. In import mode, mapping paths run from
        /// the root, and each call compares step number pathSoFar.Steps.Count with each candidate's
        /// last path step. Example: for path A/B/C, node A matches with 3 steps left and is
        /// expanded. The call then recurses into its children, where B matches with 2 left. C
        /// matches with 1 left, so it is ticked and the mapping element's own children are matched
        /// under A/B/C. In export mode, nodes are ticked directly and children are matched by
        /// IsEquivalentTo.
        /// </summary>
        private void InitializeElementNodes(IElementPath pathSoFar, IList<ElementNode> elementNodes, IMappingElement mappingElement)
        {
            foreach (var elementNode in elementNodes)
            {
                if (mappingDocument.IsImport)
                {
                    // The mapping element's path must have more steps than pathSoFar for this
                    // index to exist.
                    IElementPathStep currentImportSourceStep = mappingElement.Path.Steps[pathSoFar.Steps.Count];
                    IElementPath pathSoFarIncludingCurrent = pathSoFar.AddStep(currentImportSourceStep);

                    if (elementNode.Element.Path.LastStep.Equals(currentImportSourceStep))
                    {
                        var valueMappingElement = mappingElement as IValueMappingElement;
                        if (valueMappingElement != null && InitializeValueElementNodes(pathSoFar, elementNodes, valueMappingElement, elementNode))
                        {
                            // Once an attribute mapping has been handled, the remaining sibling
                            // candidates are skipped.
                            break;                        
                        }

                        if (mappingElement.Path.Steps.Count - pathSoFar.Steps.Count == 1)
                        {
                            elementNode.CheckAndExpand();

                            var objectMappingElement = mappingElement as IObjectMappingElement;
                            if (objectMappingElement != null)
                            {
                                foreach (var childMappingElement in objectMappingElement.Children)
                                {
                                    InitializeElementNodes(pathSoFarIncludingCurrent, elementNode.Children, childMappingElement);
                                }
                            }
                        }
                        else
                        {
                            elementNode.IsExpanded = true;
                            InitializeElementNodes(pathSoFarIncludingCurrent, elementNode.Children, mappingElement);
                        }
                    }
                }
                else
                {
                    elementNode.CheckAndExpand();

                    var objectMappingElement = mappingElement as IObjectMappingElement;
                    if (objectMappingElement != null)
                    {
                        foreach (var childMappingElement in objectMappingElement.Children)
                        {
                            var child = elementNode.Children.FirstOrDefault(child1 => childMappingElement.IsEquivalentTo(child1.Element));
                            if (child != null)
                            {
                                InitializeElementNodes(new ElementPath(), new List<ElementNode> { child }, childMappingElement);
                            }
                        }
                    }
                }
            }
        }

        private bool InitializeValueElementNodes(IElementPath pathSoFar, IEnumerable<ElementNode> candidateNodes, IValueMappingElement valueMappingElement, ElementNode candidateNode)
        {
            if (!valueMappingElement.IsXmlAttribute)
            {
                return false;
            }

            var element = candidateNode.Element;
            if (element == null)
            {
                return false;
            }

            if (!element.IsValueType)
            {
                return false;
            }

            // Only an attribute two steps below pathSoFar is handled here. Its parent node is looked
            // up among the sibling candidates by path, not among this node's children.
            if (valueMappingElement.Path.Steps.Count - pathSoFar.Steps.Count != 2)
            {
                return false;
            }

            var parentPath = pathSoFar.AddStep(valueMappingElement.Path.Steps[pathSoFar.Steps.Count]);
            var child = candidateNodes.FirstOrDefault(n => n.Element.Path.Equals(parentPath));
            if (child == null)
            {
                return true;
            }
            child.CheckAndExpand();
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // validation of schema controls
            if (radXmlSchema.Checked)
            {
                // An empty text and an identifier that no longer resolves are both rejected.
                if (txtXmlSchema.Text == "" || GetXmlSchemaFromUI() == null)
                {
                    Dialogs.Error("Please select a valid XML schema.");
                    return;
                }
            }
            else // radWebServiceOperation is checked
            {
                // Export mappings also need a request part, because CommitChanges reads the
                // selected part entry.
                if (GetOperationFromUI() == null || (!mappingDocument.IsImport && cmbRequestPart.SelectedItem == null))
                {
                    if (mappingDocument.IsImport)
                    {
                        Dialogs.Error("Please select a valid web service operation.");
                        return;
                    }
                    else
                    {
                        Dialogs.Error("Please select a valid web service operation and request part.");
                        return;
                    }
                }
            }

            // tree validation
            var tickedView = GetRootElementNodeView(); // there is always exactly one child (start)
            // The view is null when the first child's Tag is not an ElementNodeView, and tree
            // validation is then skipped.
            var tickedNode = tickedView == null ? null : tickedView.ElementNode;
            if (tickedNode != null)
            {
                var errorMessage = tickedNode.ValidateTickedNodes(false);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    Dialogs.Error(errorMessage);
                    return;
                }
            }

            // The document is changed only after every check has passed. Setting DialogResult lets
            // the caller see OK after Close.
            CommitChanges();

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// There is exactly one start element, with NOT check box etc. That start element has Children, which are the "real" elements that are checked or highlighted.
        /// </summary>
        /// <returns></returns>
        private ElementNodeView GetRootElementNodeView()
        {
            // Needs a tree with at least one child, as built by UpdateTree.
            ElementNodeView view = elementTreeControl.Root.Children[0].Tag as ElementNodeView;
            return view;
        }

        private void CommitChanges()
        {
            // Mapping elements are generated from the ticked tree before the source fields are
            // written.
            var view = GetRootElementNodeView();           
            var rootElementNode = view.ElementNode;
            
            var generator = new MappingElementGenerator(mappingDocument);
            generator.CreateMappingElements(rootElementNode);

            if (radXmlSchema.Checked)
            {
                // Choosing one source clears the other source's fields on the document, so only
                // one source stays set.
                mappingDocument.MxXmlSchemaId = (XmlSchemaIdentifier)NamedDocumentIdentifier<XmlSchemaIdentifier, MxXmlSchema>.FromString(txtXmlSchema.Text);

                var rootElement = cmbRootElement.SelectedItem as IElement;
                // A start element name is stored only for an object type element; otherwise an
                // empty name is stored.
                if (rootElement != null && rootElement.IsObjectType)
                {
                    mappingDocument.RootElementName = rootElement.QualifiedName.ToString();
                }
                else
                {
                    mappingDocument.RootElementName = string.Empty;
                }
                mappingDocument.ImportedWebServiceId = null;
                mappingDocument.ServiceName = "";
                mappingDocument.OperationName = "";

                var exportMapping = mappingDocument as ExportMapping;
                if (exportMapping == null)
                {
                    return;
                }
                exportMapping.ParameterName = "";
                exportMapping.IsHeader = false;

            }
            else
            {
                mappingDocument.MxXmlSchemaId = null;
                mappingDocument.RootElementName = "";
                mappingDocument.ImportedWebServiceId = importedWebServiceId;
                mappingDocument.ServiceName = currentServiceName;
                mappingDocument.OperationName = currentOperationName;
                
                var exportMapping = mappingDocument as ExportMapping;
                if (exportMapping == null)
                {
                    return;
                }
                // btnOK_Click has already required a selected entry for export mappings, so item
                // is set here.
                var item = (MappingRequestPartItem) cmbRequestPart.SelectedItem;
                exportMapping.ParameterName = item.ParameterName.ToString();
                exportMapping.ParameterTypeName = item.ParameterTypeName.ToString();
                exportMapping.IsHeader = item.IsHeader;
            }
        }

        #region Windows Forms Designer generated code
        
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The schema radio starts checked and the web service controls start
        /// disabled, and the radio handlers are attached after those initial values, so no change
        /// events fire while the form is built.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbRootElement = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtXmlSchema = new System.Windows.Forms.TextBox();
            this.btnSelectXmlSchema = new System.Windows.Forms.Button();
            this.radXmlSchema = new System.Windows.Forms.RadioButton();
            this.radWebServiceOperation = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectWsdlFile = new System.Windows.Forms.Button();
            this.txtWebServiceOperation = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.elementTreeControl = new ElementTreeControl();
            this.cmbRequestPart = new System.Windows.Forms.ComboBox();
            this.labelRequestPart = new System.Windows.Forms.Label();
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
            // txtXmlSchema
            // 
            this.txtXmlSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtXmlSchema.Location = new System.Drawing.Point(145, 19);
            this.txtXmlSchema.Name = "txtXmlSchema";
            this.txtXmlSchema.ReadOnly = true;
            this.txtXmlSchema.Size = new System.Drawing.Size(300, 20);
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
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cmbRequestPart);
            this.groupBox1.Controls.Add(this.labelRequestPart);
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
            this.groupBox1.Text = "Schema source";
            // 
            // btnSelectWsdlFile
            // 
            this.btnSelectWsdlFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectWsdlFile.Enabled = false;
            this.btnSelectWsdlFile.Location = new System.Drawing.Point(451, 47);
            this.btnSelectWsdlFile.Name = "btnSelectWsdlFile";
            this.btnSelectWsdlFile.Size = new System.Drawing.Size(64, 20);
            this.btnSelectWsdlFile.TabIndex = 7;
            this.btnSelectWsdlFile.Text = "Select...";
            this.btnSelectWsdlFile.UseVisualStyleBackColor = true;
            this.btnSelectWsdlFile.Click += new System.EventHandler(this.btnSelectWsdlFile_Click);
            // 
            // txtWebServiceOperation
            // 
            this.txtWebServiceOperation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWebServiceOperation.Enabled = false;
            this.txtWebServiceOperation.Location = new System.Drawing.Point(145, 46);
            this.txtWebServiceOperation.Name = "txtWebServiceOperation";
            this.txtWebServiceOperation.ReadOnly = true;
            this.txtWebServiceOperation.Size = new System.Drawing.Size(300, 20);
            this.txtWebServiceOperation.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.elementTreeControl);
            this.groupBox2.Location = new System.Drawing.Point(6, 85);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(883, 446);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Schema elements";
            // 
            // elementTreeControl
            // 
            this.elementTreeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementTreeControl.ElementTreeView = null;
            this.elementTreeControl.Location = new System.Drawing.Point(6, 19);
            this.elementTreeControl.Name = "elementTreeControl";
            this.elementTreeControl.Size = new System.Drawing.Size(871, 421);
            this.elementTreeControl.TabIndex = 0;
            // 
            // cmbRequestPart
            // 
            this.cmbRequestPart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRequestPart.DisplayMember = "Name";
            this.cmbRequestPart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRequestPart.FormattingEnabled = true;
            this.cmbRequestPart.Location = new System.Drawing.Point(604, 45);
            this.cmbRequestPart.Name = "cmbRequestPart";
            this.cmbRequestPart.Size = new System.Drawing.Size(273, 21);
            this.cmbRequestPart.TabIndex = 11;
            this.cmbRequestPart.SelectedIndexChanged += new System.EventHandler(this.cmbRequestPart_SelectedIndexChanged);
            // 
            // labelRequestPart
            // 
            this.labelRequestPart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRequestPart.AutoSize = true;
            this.labelRequestPart.Location = new System.Drawing.Point(530, 48);
            this.labelRequestPart.Name = "label2";
            this.labelRequestPart.Size = new System.Drawing.Size(68, 13);
            this.labelRequestPart.TabIndex = 10;
            this.labelRequestPart.Text = "Request part";
            // 
            // ElementForm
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
            this.Name = "ImportElementsForm";
            this.Text = "Select XSD Elements";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Controls created in InitializeComponent. The request part label and combo are hidden for
        /// import mappings by SetCheckedEnabled.
        /// </summary>
        private ComboBox cmbRootElement;
        private Label label1;
        private Button btnOK;
        private Button btnCancel;
        private TextBox txtXmlSchema;
        private Button btnSelectXmlSchema;
        private RadioButton radXmlSchema;
        private RadioButton radWebServiceOperation;
        private GroupBox groupBox1;
        private Button btnSelectWsdlFile;
        private TextBox txtWebServiceOperation;
        private GroupBox groupBox2;
        private ElementTreeControl elementTreeControl;
        private ComboBox cmbRequestPart;
        private Label labelRequestPart;
    }
}
