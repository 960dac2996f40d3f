/*
 * Lets the user pick an XSD source for an import mapping, either an XML schema plus a root element
 * or a web service operation whose response element is used, and tick the schema elements the
 * mapping should contain. InitGUI reads the mapping's current schema reference into fields and
 * controls. UpdateTree then rebuilds the tree from the current root element, ticks the nodes whose
 * paths match the mapping's existing elements, and leaves expanded only the branches that hold
 * ticked nodes. Changing the radio buttons, the schema, the root element or the operation always
 * goes through UpdateTree. On OK the choices are validated, new mapping elements are generated
 * from the tree, and the mapping's schema reference and element list are replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration.ImportMappings
{
	public partial class SelectXsdElementsForm : ModelerForm
	{
		/// <summary>
		/// Read to seed the form and written by CommitChanges when OK is accepted.
		/// </summary>
		private readonly ImportMapping mapping;
		/// <summary>
		/// Together with the two names below, this drives GetOperationFromUI;
		/// txtWebServiceOperation only shows a display string and is never parsed.
		/// </summary>
		private ImportedWebServiceIdentifier importedWebServiceId;
		private string currentServiceName;
		private string currentOperationName;
		/// <summary>
		/// When set, GetXmlSchemaFromUI returns it instead of resolving the identifier text in
		/// txtXmlSchema.
		/// </summary>
		private MxXmlSchema _xmlSchema;

		public SelectXsdElementsForm(ImportMapping mapping)
		{
			InitializeComponent();

			this.mapping = mapping;
			InitGUI();
		}

		#region GUI handling

		private void InitGUI()
		{
			var mapRef = mapping.SchemaRef;

			if (mapRef is ImportMappingWsdlRef)
			{
				var wsdlRef = (ImportMappingWsdlRef)mapRef;

				// Checking this radio raises rad_CheckedChanged and its UpdateTree before the
				// fields below are set, so that rebuild finds no operation; the final UpdateTree
				// call builds the real tree.
				radWebServiceOperation.Checked = true;
				importedWebServiceId = wsdlRef.WsdlFileId;
				currentServiceName = wsdlRef.ServiceName;
				currentOperationName = wsdlRef.OperationName;
				txtWebServiceOperation.Text = string.Format("{0} in {1}", wsdlRef.OperationName, wsdlRef.WsdlFileId);
			}
			else if (mapRef is ImportMappingXmlSchemaRef)
			{
				var xsdRef = (ImportMappingXmlSchemaRef)mapRef;
				// The text is parsed back with XmlSchemaIdentifier.FromString when selecting a
				// schema and in CommitChanges.
				txtXmlSchema.Text = string.Format("{0}", xsdRef.XmlSchemaId);
				_xmlSchema = xsdRef.GetXmlSchema();
				UpdateRootElements(xsdRef.XsdRootElementName);
			}
			UpdateTree();
		}

		private void rad_CheckedChanged(object sender, EventArgs e)
		{
			bool useXmlSchema = radXmlSchema.Checked;

			// Both radios share this handler, so it runs for the unchecked and the checked button
			// alike; the outcome depends only on radXmlSchema.Checked.
			txtXmlSchema.Enabled = btnSelectXmlSchema.Enabled = cmbRootElement.Enabled = useXmlSchema;
			txtWebServiceOperation.Enabled = btnSelectWsdlFile.Enabled = !useXmlSchema;

			UpdateTree();
		}

		private void btnSelectXmlSchema_Click(object sender, EventArgs e)
		{
			MxXmlSchema currentXsdId = XmlSchemaIdentifier.FromString(txtXmlSchema.Text).ApplyResolve(mapping);
			var result = CommonSelectors.SelectDocument(mapping, currentXsdId);
			// No value means the selector was cancelled and nothing changes; a null value clears
			// the schema and its text.
			if (result.HasValue)
			{
				MxXmlSchema selectedXsd = result.Value;
				_xmlSchema = selectedXsd;
				txtXmlSchema.Text = (selectedXsd == null ? (string)null : selectedXsd.Identifier.ToString());
				// An empty name matches no root element, so UpdateRootElements falls back to
				// selecting the first one.
				UpdateRootElements("");
				UpdateTree();
			}
		}

		private void UpdateRootElements(string selectedRootElementName)
		{
			// Cleared first so a root element of a previously chosen schema cannot stay selected.
			cmbRootElement.Items.Clear();

			MxXmlSchema xmlSchema = GetXmlSchemaFromUI();
			if (xmlSchema == null)
			{
				selectXsdElementsControl.View = null;
				return;
			}

			foreach (Element rootElement in xmlSchema.GetRootElements())
			{
				cmbRootElement.Items.Add(rootElement);

				// Names are compared in the same qualified-name string form that CommitChanges
				// stores in XsdRootElementName; when none matches, the first item is selected
				// below.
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
			using (var dlg = new SelectOperationForm(mapping, importedWebServiceId, currentServiceName, currentOperationName))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					var op = dlg.SelectedOperation;
					// A null operation clears all three fields, so GetOperationFromUI returns null
					// and OK is refused.
					importedWebServiceId = op == null ? null : op.Container.Container.Container.Identifier;
					currentServiceName = (op == null ? "" : op.Container.Name);
					currentOperationName = (op == null ? "" : op.Name);
					txtWebServiceOperation.Text = (op == null ? "" : currentOperationName + " in " + importedWebServiceId);

					UpdateTree();
				}
			}
		}

		private MxXmlSchema GetXmlSchemaFromUI()
		{
			if (_xmlSchema != null)
			{
				return _xmlSchema;
			}

			var xsdId = XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
			return xsdId.ApplyResolve(mapping);
		}

		private OperationInfo GetOperationFromUI()
		{
			if (importedWebServiceId == null)
			{
				return null;
			}

			// Null when the stored identifier no longer resolves within the mapping.
			var ws = importedWebServiceId.ApplyResolve(mapping);
			if (ws == null)
			{
				return null;
			}

			return ws.FindOperation(currentServiceName, currentOperationName);
		}

		private Element GetRootElementFromUI()
		{
			Element rootElement = null;

			if (radXmlSchema.Checked)
			{
				rootElement = cmbRootElement.SelectedItem as Element;
			}
			else
			{
				OperationInfo op = GetOperationFromUI();
				if (op != null)
				{
					rootElement = op.ResponseElement;
				}
			}

			return rootElement;
		}

		private void cmbRootElement_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateTree();
		}

		#endregion

		#region Tree handling

		private void UpdateTree()
		{
			// Cleared first so that, when no root element is available, the tree stays empty
			// instead of showing the previous schema.
			selectXsdElementsControl.View = null;

			var rootElement = GetRootElementFromUI();
			if (rootElement == null)
			{
				return;
			}

			var node = new SchemaNodeViewModel(rootElement) {AllowAutoInheritanceCheck = false, AllowValidation = false};
			node.IsExpanded = true;

			foreach (var child in mapping.Elements)
			{
				// Each top-level mapping element starts from an empty path with the root node as
				// the only candidate, so its first path step has to equal the root element's step.
				CheckNodesThatAreCurrentlyInMapping(new ElementPath(), ListUtil.New(node), child);
			}

			var model = new SchemaTreeViewModel(node);
			selectXsdElementsControl.CreateTreeView(model);

			// Expands only the branches containing ticked nodes.
			ExpandCheckedNodes(this.selectXsdElementsControl.Root.Children);
		}

		private static void CheckNodesThatAreCurrentlyInMapping(ElementPath pathSoFar, List<SchemaNodeViewModel> candidateNodes, MappingElement mappingElement)
		{
			// The step to match lies at the depth already walked: with pathSoFar = a and a mapping
			// path a/b/c, step b is matched against the children of a.
			ElementPathStep checkNodeStep = mappingElement.Path.Steps[pathSoFar.Steps.Count];

			foreach (var candidateNode in candidateNodes)
			{
				if (!candidateNode.Element.Path.LastStep.Equals(checkNodeStep))
				{
					continue;
				}

				// Handle attribute references to XML value elements
				if (HandleSpecialCaseForAttributesOfValueElements(pathSoFar, candidateNodes, mappingElement,
					candidateNode))
				{
					// Once the attribute case has been handled, no further candidates are tried
					// for this mapping element.
					break;
				}

				var newPath = pathSoFar.AddStep(checkNodeStep);
				candidateNode.IsExpanded = true;

				List<SchemaNodeViewModel> newCandidateNodes = candidateNode.Children.ToList();

				// A remaining difference of one means the candidate is the mapped element itself
				// and is ticked; otherwise it is an ancestor. For a/b/c with pathSoFar = a the
				// difference is 2, so the call recurses with a/b, where c differs by one and is
				// ticked.
				if (mappingElement.Path.Steps.Count - pathSoFar.Steps.Count == 1)
				{
					candidateNode.IsChecked = true;

					var mappingObjectElement = mappingElement as MappingObjectElement;
					if (mappingObjectElement != null)
					{
						IList<MappingElement> children = mappingObjectElement.Children;
						foreach (var child in children)
						{
							CheckNodesThatAreCurrentlyInMapping(newPath, newCandidateNodes, child);
						}
					}
				}
				else
				{
					CheckNodesThatAreCurrentlyInMapping(newPath, newCandidateNodes, mappingElement);
				}
			}
		}

		/// <summary>
		/// Applies only to an attribute value element two steps below pathSoFar whose candidate is
		/// a value-type element; the candidate whose full path is pathSoFar plus the next step is
		/// ticked and expanded. Returns true whenever these conditions hold, even if no such
		/// candidate is found.
		/// </summary>
		private static bool HandleSpecialCaseForAttributesOfValueElements(ElementPath pathSoFar,
			IEnumerable<SchemaNodeViewModel> candidateNodes, MappingElement mappingElement,
			SchemaNodeViewModel candidateNode)
		{
			var mappingValueElement = mappingElement as MappingValueElement;
			if (mappingValueElement == null)
			{
				return false;
			}
			if (!mappingValueElement.IsXmlAttribute)
			{
				return false;
			}

			var candidateElement = candidateNode.Element;
			if (candidateElement == null)
			{
				return false;
			}
			if (!candidateElement.IsValueType)
			{
				return false;
			}
			if (mappingElement.Path.Steps.Count - pathSoFar.Steps.Count != 2)
			{
				return false;
			}

			var parentPath = pathSoFar.AddStep(mappingElement.Path.Steps[pathSoFar.Steps.Count]);
			var matchingAttributes = candidateNodes.FirstOrDefault(n => n.Element.Path.Equals(parentPath));
			if (matchingAttributes == null)
			{
				return true;
			}
			matchingAttributes.IsChecked = true;
			matchingAttributes.IsExpanded = true;
			return true;
		}

		/// <summary>
		/// Returns whether any node at this level or below is ticked; a node with known children is
		/// expanded, searched, and collapsed again when nothing beneath it is ticked.
		/// </summary>
		private static bool ExpandCheckedNodes(IEnumerable<TreeNodeAdv> treeNodes)
		{
			bool anyChecked = false;
			foreach (TreeNodeAdv treeNode in treeNodes)
			{
				var schemaNode = (SchemaNodeView)treeNode.Tag;
				if (schemaNode.IsChecked)
				{
					anyChecked = true;
				}
				if (schemaNode.AreChildrenKnown)
				{
					treeNode.Expand();
					if (ExpandCheckedNodes(treeNode.Children))
					{
						anyChecked = true;
					}
					else
					{
						treeNode.Collapse();
					}
				}
			}

			return anyChecked;
		}

		#endregion

		#region OK & Cancel related

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (radXmlSchema.Checked)
			{
				if (txtXmlSchema.Text == "" || GetXmlSchemaFromUI() == null)
				{
					Dialogs.Error("Please select a valid XML schema.");
					return;
				}
			}
			if (radWebServiceOperation.Checked && GetOperationFromUI() == null)
			{
				Dialogs.Error("Please select a valid web service operation.");
				return;
			}

			// The first child of the tree root carries the root element's view; with an empty tree
			// validation is skipped.
			var rootChildren = this.selectXsdElementsControl.Root.Children;
			var rootElementView = rootChildren.Count > 0 ? rootChildren[0].Tag as SchemaNodeView : null;
			var rootElementNode = rootElementView == null ? null : rootElementView.SchemaNodeViewModel;
			if (rootElementNode != null)
			{
				string errorMessage = rootElementNode.ValidateTickedNodes(false);
				if (!string.IsNullOrEmpty(errorMessage))
				{
					Dialogs.Error(errorMessage);
					return;
				}
			}

			// The mapping is changed only after every check has passed.
			CommitChanges();

			DialogResult = DialogResult.OK;
			Close();
		}

		private void CommitChanges()
		{
			var newElements = new List<MappingObjectElement>();
			// Elements are generated first; the schema reference is then updated, and the element
			// list is replaced last.
			mapping.JustDo(() => CreateMappingElements(newElements));

			if (radXmlSchema.Checked)
			{
				var xsdRef = mapping.SchemaRef as ImportMappingXmlSchemaRef;
				if (xsdRef == null)
				{
					// A reference of the other kind is replaced by a new one of the chosen kind.
					xsdRef = new ImportMappingXmlSchemaRef(mapping);
					mapping.SchemaRef = xsdRef;
				}

				xsdRef.XmlSchemaId = XmlSchemaIdentifier.FromString(txtXmlSchema.Text);
				var rootElement = cmbRootElement.SelectedItem as Element;
				// Without a selected root element the previously stored name is kept.
				if (rootElement != null)
				{
					xsdRef.XsdRootElementName = rootElement.QualifiedName.ToString();
				}
			}
			else
			{
				var wsdlRef = mapping.SchemaRef as ImportMappingWsdlRef;
				if (wsdlRef == null)
				{
					wsdlRef = new ImportMappingWsdlRef(mapping);
					mapping.SchemaRef = wsdlRef;
				}

				wsdlRef.WsdlFileId = importedWebServiceId;
				wsdlRef.ServiceName = currentServiceName;
				wsdlRef.OperationName = currentOperationName;
			}

			mapping.SetElements(newElements);
		}

		private void CreateMappingElements(List<MappingObjectElement> result)
		{
			var rootElementSchemaNodeView = this.selectXsdElementsControl.Root.Children.Count > 0 ? this.selectXsdElementsControl.Root.Children[0].Tag as SchemaNodeView : null;
			// An empty tree leaves the list empty, so SetElements later clears the mapping's
			// elements.
			if (rootElementSchemaNodeView == null)
			{
				return;
			}

			var schemaNodes = new List<SchemaNodeViewModel> {rootElementSchemaNodeView.SchemaNodeViewModel};

			var generator = new ImportMappingGenerator();
			generator.CreateMappingElements(mapping, schemaNodes, result, null, false);
		}

		#endregion
	}
}
