/*
 * Lets the user pick where an import mapping's XSD comes from and which schema elements it uses.
 * The source is either an XML schema plus a chosen root element, or a web service operation whose
 * response element serves as the root. Every change of source, root or operation rebuilds the tree
 * through UpdateTree, which pre-ticks the nodes already present in the mapping and expands only
 * the branches that hold ticked nodes. On OK the source and the ticked nodes are checked, then
 * CommitChanges writes the schema reference and the regenerated elements back into the mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;
 
namespace Zenranix.Modeler.Integration.View {
  public partial class ImportSelectXsdElementsForm : ModelerForm {
    /// <summary>
    /// The mapping is only written to in CommitChanges, so cancelling the dialog leaves it as it
    /// was.
    /// </summary>
    private readonly ImportMapping mapping;
    /// <summary>
    /// These three fields hold the chosen operation; they are seeded from an existing WSDL
    /// reference or set by SelectOperationForm, and GetOperationFromUI resolves them.
    /// </summary>
    private ImportedWebServiceIdentifier importedWebServiceId;
    private string currentServiceName;
    private string currentOperationName;
    /// <summary>
    /// The schema from the last selection; GetXmlSchemaFromUI prefers it over resolving the text
    /// box.
    /// </summary>
    private MxXmlSchema _xmlSchema;

    public ImportSelectXsdElementsForm(ImportMapping mapping) {
      InitializeComponent();
      this.mapping = mapping;
      InitGUI();
    }

    /// <summary>
    /// Checking radWebServiceOperation fires rad_CheckedChanged before the operation fields are
    /// filled, so the tree built then is empty; the final UpdateTree rebuilds it with the loaded
    /// operation.
    /// </summary>
    private void InitGUI() {
      if (mapping.SchemaRef is ImportMappingWsdlRef) {
        ImportMappingWsdlRef schemaRef = (ImportMappingWsdlRef) mapping.SchemaRef;
        radWebServiceOperation.Checked = true;
        importedWebServiceId = schemaRef.WsdlFileId;
        currentServiceName = schemaRef.ServiceName;
        currentOperationName = schemaRef.OperationName;
        txtWebServiceOperation.Text = schemaRef.OperationName + " in " + schemaRef.WsdlFileId;
      } else if (mapping.SchemaRef is ImportMappingXmlSchemaRef) {
        ImportMappingXmlSchemaRef schemaRef = (ImportMappingXmlSchemaRef) mapping.SchemaRef;
        // Appending "" turns a null identifier into an empty string instead of passing null to
        // Text.
        txtXmlSchema.Text = schemaRef.XmlSchemaId + "";
        _xmlSchema = schemaRef.GetXmlSchema();
        UpdateRootElements(schemaRef.XsdRootElementName);
      }

      UpdateTree();
    }

    /// <summary>
    /// Both radio buttons share this handler, and each fires it when it changes, so one switch can
    /// rebuild the tree twice.
    /// </summary>
    private void rad_CheckedChanged(object sender, EventArgs e) {
      Boolean isXsd = radXmlSchema.Checked;
      txtXmlSchema.Enabled = btnSelectXmlSchema.Enabled = cmbRootElement.Enabled = isXsd;
      txtWebServiceOperation.Enabled = btnSelectWsdlFile.Enabled = !isXsd;
      UpdateTree();
    }

    private void btnSelectXmlSchema_Click(object sender, EventArgs e) {
      // The current text is resolved so that the selector can show the present schema as its
      // starting choice.
      XmlSchemaIdentifier id = XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
      MxXmlSchema schema = id.ApplyResolve(mapping);
      Option<MxXmlSchema> selectOption = CommonSelectors.SelectDocument(mapping, schema, true);
      // An option without a value means the selector was cancelled; a value of null means the user
      // chose no schema.
      if (selectOption.HasValue) {
        MxXmlSchema selectedSchema = selectOption.Value;
        txtXmlSchema.Text = selectedSchema == null ? null : selectedSchema.Identifier.ToString();
        _xmlSchema = selectedSchema;
        // Passing "" selects the first root element unless a name happens to match; that selection
        // fires cmbRootElement_SelectedIndexChanged as well.
        UpdateRootElements("");
        UpdateTree();
      }
    }

    /// <summary>
    /// The list is refilled from the schema's root elements and the one whose qualified name string
    /// equals the argument is selected; if none matches, index 0 is used, and with no root elements
    /// nothing is selected, so UpdateTree shows no tree.
    /// </summary>
    private void UpdateRootElements(String selectedRootElementName) {
      cmbRootElement.Items.Clear();
      MxXmlSchema xmlSchema = GetXmlSchemaFromUI();
      if (xmlSchema == null) {
        selectXsdElementsControl.View = null;
        return;
      }

      foreach (Element element in xmlSchema.GetRootElements()) {
        cmbRootElement.Items.Add(element);
        if (element.QualifiedName.ToString() == selectedRootElementName) {
          cmbRootElement.SelectedItem = element;
        }
      }
      if (cmbRootElement.SelectedIndex < 0 && cmbRootElement.Items.Count > 0) {
        cmbRootElement.SelectedIndex = 0;
      }
    }

    private void btnSelectWsdlFile_Click(object sender, EventArgs e) {
      // The dialog opens on the current selection; if it returns OK with no operation, the service
      // and operation fields are cleared.
      using (SelectOperationForm form = new SelectOperationForm(mapping, importedWebServiceId, currentServiceName, currentOperationName)) {
        if (form.ShowDialog() == DialogResult.OK) {
          OperationInfo operationInfo = form.SelectedOperation;
          // Three Container steps lead from the operation to the imported web service whose
          // identifier is stored.
          importedWebServiceId = operationInfo == null ? null : operationInfo.Container.Container.Container.Identifier;
          currentServiceName = operationInfo == null ? "" : operationInfo.Container.Name;
          currentOperationName = operationInfo == null ? "" : operationInfo.Name;
          txtWebServiceOperation.Text = operationInfo == null ? "" : currentOperationName + " in " + importedWebServiceId;
          UpdateTree();
        }
      }
    }

    private MxXmlSchema GetXmlSchemaFromUI() {
      if (_xmlSchema != null) return _xmlSchema;

      XmlSchemaIdentifier id = XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
      return id.ApplyResolve(mapping);
    }

    /// <summary>
    /// Returns null when no web service is set or its identifier no longer resolves; otherwise
    /// returns what FindOperation gives for the stored service and operation names.
    /// </summary>
    private OperationInfo GetOperationFromUI() {
      if (importedWebServiceId == null) return null;
      ImportedWebService w = importedWebServiceId.ApplyResolve(mapping);
      if (w == null) return null;
      return w.FindOperation(currentServiceName, currentOperationName);
    }

    /// <summary>
    /// In schema mode the root is the combo box item; in web service mode it is the response
    /// element of the operation.
    /// </summary>
    private Element GetRootElementFromUI() {
      Element rootElement = null;
      if (radXmlSchema.Checked) {
        rootElement = cmbRootElement.SelectedItem as Element;
      } else {
        OperationInfo operationInfo = GetOperationFromUI();
        if (operationInfo != null) {
          rootElement = operationInfo.ResponseElement;
        }
      }
      return rootElement;
    }

    private void cmbRootElement_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateTree();
    }

    private void UpdateTree() {
      // The view is cleared first, so an early return leaves an empty tree instead of a stale one.
      selectXsdElementsControl.View = null;

      Element rootElement = GetRootElementFromUI();
      if (rootElement == null) return;

      var rootSchemaNodeViewModel = new SchemaNodeViewModel(rootElement);
      // Automatic inheritance checking and validation are switched off while the existing mapping
      // is ticked in.
      rootSchemaNodeViewModel.AllowAutoInheritanceCheck = false;
      rootSchemaNodeViewModel.AllowValidation = false;
      rootSchemaNodeViewModel.IsExpanded = true;

      //automatically tick the nodes that are used in the import mapping (e.g. when the user re-opens the import dialog to view the existing mapping)
      foreach (var element in mapping.Elements) {
        // Each top-level mapping element is matched from an empty path, with the root node as the
        // only candidate.
        CheckNodesThatAreCurrentlyInMapping(new ElementPath(), 
          ListUtil.New(rootSchemaNodeViewModel), element);
      }
      
      SchemaTreeViewModel schemaTreeViewModel = new SchemaTreeViewModel(rootSchemaNodeViewModel);
      selectXsdElementsControl.CreateTreeView(schemaTreeViewModel);
      // Expanding then collapsing leaves open only the branches that lead to ticked nodes.
      ExpandCheckedNodes(selectXsdElementsControl.Root.Children);
    }

    /// <summary>
    /// Matches a mapping path against the tree one step per call, using the step at index
    /// pathSoFar.Steps.Count. For the path A/B/C starting from an empty path, A matches the root
    /// with three steps left, B then matches a child, and C is ticked with one step left; the
    /// children of an object element are then matched from A/B/C. The mapping path must be longer
    /// than pathSoFar, or the step index is out of range.
    /// </summary>
    private static void CheckNodesThatAreCurrentlyInMapping(ElementPath pathSoFar, IEnumerable<SchemaNodeViewModel> candidateNodes, ImportMappingElement importMappingElement) {
      var stepInXsd = importMappingElement.Path.Steps[pathSoFar.Steps.Count];

      foreach (var candidateNode in candidateNodes) {
        if (!candidateNode.Element.Path.LastStep.Equals(stepInXsd))
          continue;

        // When the attribute case has been handled, no other candidate is examined at this level.
        if (HandleSpecialCaseForAttributesOfValueElements(pathSoFar, candidateNodes, importMappingElement, candidateNode))
          break;

        //indicate that this node still exists
        var newPathSoFar = pathSoFar.AddStep(stepInXsd);

        //the xsd node will be expanded since that is what is stored in the mapping.
        // we do not exactly know which elements have been collapsed, so let's show all.
        //Also, expanding them helps the user to understand that the nodes are indeed ticked.
        candidateNode.IsExpanded = true;

        //now handle the children of this node. they may still exist, or not, thats the recursion
        var newCandidateNodes = candidateNode.Children.ToList();
        // A difference of one means the matched step is the last step of the mapping path.
        if (importMappingElement.Path.Steps.Count - pathSoFar.Steps.Count == 1) {
          //this is the last step, so the node itself should be ticked
          candidateNode.IsChecked = true;

          //we found the correct node, also check the children
          if (importMappingElement is ImportMappingObjectElement) {
            var objElement = (ImportMappingObjectElement)importMappingElement;
            var childrenToProcess = objElement.GetChildren<ImportMappingElement>();
            foreach (var childElement in childrenToProcess) {
              CheckNodesThatAreCurrentlyInMapping(newPathSoFar, newCandidateNodes, childElement);
            }
          }
        } else {
          //continue searching, more steps to go
          CheckNodesThatAreCurrentlyInMapping(newPathSoFar, newCandidateNodes, importMappingElement);
        }
      }
    }

    /// <summary>
    /// Returns true when the case is handled, which stops the caller's loop. It applies only to a
    /// value element marked as an XML attribute, matched against a value-typed candidate with
    /// exactly two steps left, because the tree has no node for the attribute. It then ticks and
    /// expands the candidate whose full path is pathSoFar plus the next step; with an empty
    /// pathSoFar and the path MyRootElement/PersonId, that is the MyRootElement node.
    /// </summary>
    private static bool HandleSpecialCaseForAttributesOfValueElements(ElementPath pathSoFar, IEnumerable<SchemaNodeViewModel> candidateNodes, 
      ImportMappingElement importMappingElement, SchemaNodeViewModel candidateNode) {
      //last steps of mapping path is an attribute, defined for a value-typed xsd element that does not know about attributes
      //let's find the parent node and tick it
      var mappingAsValueElement = importMappingElement as ImportMappingValueElement;
      if (mappingAsValueElement == null) {
        return false;
      }
      if (!mappingAsValueElement.IsXmlAttribute) {
        return false;
      }
      Element candidateElement = candidateNode.Element;
      if (candidateElement == null) {
        return false;
      }
      if (!candidateElement.IsValueType) {
        return false;
      }
      //candidateNode must be last but one step in import mapping path. e.g., candidateNode is "MyRootElement", import mapping path is MyRootElement/PersonId
      if (importMappingElement.Path.Steps.Count - pathSoFar.Steps.Count != 2) {
        return false;
      }

      //we found the parent of the attribute mapping, tick it
      var parentPath = pathSoFar.AddStep(importMappingElement.Path.Steps[pathSoFar.Steps.Count]);
      var candidateParent = candidateNodes.FirstOrDefault(n => n.Element.Path.Equals(parentPath));
      // Even when no node has that path the case counts as handled, so the search does not descend
      // into the attribute step.
      if (candidateParent == null) {
        return true;
      }
      candidateParent.IsChecked = true;
      candidateParent.IsExpanded = true;
      return true;
    }

    /// <summary>
    /// Returns whether any node in the list, or any descendant with known children, is ticked. Each
    /// such node is expanded to walk its children and collapsed again if nothing below it is
    /// ticked; a ticked node keeps its own branch open only when a descendant is ticked as well.
    /// </summary>
    private static bool ExpandCheckedNodes(IEnumerable<Aga.Controls.Tree.TreeNodeAdv> treeNodes) {
      bool nodeFound = false;
      foreach (Aga.Controls.Tree.TreeNodeAdv treeNode in treeNodes) {
        // Every node's Tag is cast to SchemaNodeView; any other Tag type throws here.
        SchemaNodeView schemaNodeView = (SchemaNodeView)treeNode.Tag;
        if (schemaNodeView.IsChecked) {
          nodeFound = true;
        }
        if (schemaNodeView.AreChildrenKnown) {
          treeNode.Expand();
          if (ExpandCheckedNodes(treeNode.Children)) {
            nodeFound = true;
          } else {
            treeNode.Collapse();
          }
        }
      }
      return nodeFound;
    }

    /// <summary>
    /// The dialog closes with OK only after the source and the ticked nodes pass their checks.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e) {
      if (radXmlSchema.Checked) {
        if (txtXmlSchema.Text == "" || GetXmlSchemaFromUI() == null) {
          Dialogs.Error("Please select a valid XML schema.");
          return;
        }
      }
      if (radWebServiceOperation.Checked && GetOperationFromUI() == null) {
        Dialogs.Error("Please select a valid web service operation.");
        return;
      }
      var rootView = selectXsdElementsControl.Root.Children[0].Tag as SchemaNodeView;
      var rootNode = rootView == null ? null : rootView.SchemaNodeViewModel;
      if (rootNode != null) {
        // A non-empty result is the validation message shown to the user.
        var s = rootNode.ValidateTickedNodes(false);
        if (!string.IsNullOrEmpty(s)) {
          Dialogs.Error(s);
          return;
        }
      }

      this.CommitChanges();
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// Elements are generated from the ticked tree before the reference is updated. A reference of
    /// the wrong kind is replaced by a new one for the mode now chosen, and SetElements replaces
    /// the mapping's elements at the end.
    /// </summary>
    private void CommitChanges() {
      List<ImportMappingObjectElement> newElements = new List<ImportMappingObjectElement>();

      UndoManager.JustDo(mapping, () => CreateMappingElements(newElements));

      if (radXmlSchema.Checked) {
        ImportMappingXmlSchemaRef xmlSchemaRef = mapping.SchemaRef as ImportMappingXmlSchemaRef;
        if (xmlSchemaRef == null) {
          xmlSchemaRef = new ImportMappingXmlSchemaRef(mapping);
          mapping.SchemaRef = xmlSchemaRef;
        }
        xmlSchemaRef.XmlSchemaId = XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
        Element rootElement = cmbRootElement.SelectedItem as Element;
        // Without a selected root element, the previously stored root name is kept.
        if (rootElement != null) {
          xmlSchemaRef.XsdRootElementName = rootElement.QualifiedName.ToString();
        }
      } else {
        ImportMappingWsdlRef wsdlRef = mapping.SchemaRef as ImportMappingWsdlRef;
        if (wsdlRef == null) {
          wsdlRef = new ImportMappingWsdlRef(mapping);
          mapping.SchemaRef = wsdlRef;
        }
        wsdlRef.WsdlFileId = importedWebServiceId;
        wsdlRef.ServiceName = currentServiceName;
        wsdlRef.OperationName = currentOperationName;
      }
      mapping.SetElements(newElements);
    }

    /// <summary>
    /// The first child of the tree root is the schema root node; the generator appends its mapping
    /// elements to result.
    /// </summary>
    private void CreateMappingElements(List<ImportMappingObjectElement> result) {
      var rootNode = selectXsdElementsControl.Root.Children[0].Tag as SchemaNodeView;
      if (rootNode == null)
        return;

      var gen = new ImportMappingGenerator();
      gen.CreateMappingElements(mapping, new[] { rootNode.SchemaNodeViewModel }, result);
    }
  }
}
