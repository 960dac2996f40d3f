/*
 * Lets the user choose where a mapping document's schema comes from (XML schema, web service
 * operation, JSON structure or message definition), pick the item from that source, and check the
 * elements to map in a tree. CollectControls builds one row per source; choosing a row calls
 * SetSchemaSource, which parks the identifiers of the other sources in the previous* fields and
 * restores the chosen one's, so switching back brings an earlier pick back. Each selector writes
 * identifiers into the mapping document and calls UpdateTree. OnOKPressed checks the source and
 * the tree root before CommitChanges turns the checked tree into mapping elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Integration.View
{
    public class ElementForm : DefaultFormSpec
    {
        private readonly IMappingDocument mappingDocument;
        private readonly ElementTreeControl elementTreeControl;
        /// <summary>
        /// These read through to the mapping document, so they always show its current selection
        /// rather than a cached copy.
        /// </summary>
        private ImportedWebServiceIdentifier ImportedWebServiceId { get { return mappingDocument?.ImportedWebServiceId; } }
        private string CurrentServiceName { get { return mappingDocument?.ServiceName; } }
        private string CurrentOperationName { get { return mappingDocument?.OperationName; } }

        /// <summary>
        /// Null when the document does not implement IExportMapping; all request-part handling is
        /// skipped in that case.
        /// </summary>
        private IExportMapping ExportMapping { get { return mappingDocument as IExportMapping; } }

        /// <summary>
        /// Looked up again on every read from the current service and operation names; null when
        /// the document has no imported web service.
        /// </summary>
        private IOperationInfo OperationInfo
        {
            get
            {
                return mappingDocument?.ImportedWebService?.FindOperation(CurrentServiceName, CurrentOperationName);
            }
        }

        /// <summary>
        /// Set after an explicit rebuild or a failed validation so the next call of the
        /// user-control callback skips AutoUpdateTree(true), which would rebuild the tree from the
        /// stored mapping elements and discard what the user sees; that callback always clears it.
        /// </summary>
        private bool disableAutoUpdateTreeOnce;

        /// <summary>
        /// Starts as the document's source type, or the enum's default member when the document
        /// reports none.
        /// </summary>
        SchemaSourceType schemaSourceType;
        /// <summary>
        /// The last non-null selection of each source the user switched away from; SetSchemaSource
        /// restores these when that source is chosen again. They start null, so the first switch to
        /// a source selects nothing.
        /// </summary>
        XmlSchemaIdentifier previousXmlSchemaIdentifier;
        string previousRootElementName;
        string previousCurrentOperationName;
        ImportedWebServiceIdentifier previousImportedWebServiceId;
        JsonStructureIdentifier previousJsonStructureId;
        MessageDefinitionIdentifier previousMessageDefinitionId;

        /// <summary>
        /// Refilled in place by CreateRequestParts (Clear then AddRange) rather than replaced, so
        /// the list handed to the request-part combo box is the one that gets updated.
        /// </summary>
        List<MappingRequestPartItem> requestParts = new List<MappingRequestPartItem>();

        public ElementForm(IMappingDocument mappingDocument)
        {
            this.mappingDocument = mappingDocument;

            schemaSourceType = mappingDocument.GetSchemaSourceType() ?? default(SchemaSourceType);
            // Built as XML here; AutoUpdateTree passes the JSON type when it builds a tree for a
            // JSON structure.
            elementTreeControl = new ElementTreeControl(MappingType.Xml);
        }

        public override int Width
        {
            get
            {
                return 1024;
            }
        }

        public override string Title
        {
            get
            {
                return "Select schema elements for "
                       + (mappingDocument.IsImport ? "import" : "export")
                       + " mapping '"
                       + mappingDocument.Name
                       + "'";
            }
        }

        /// <summary>
        /// Empty unless both an operation name and a web service identifier are set, e.g.
        /// "'GetOrder' in " followed by the identifier.
        /// </summary>
        string WsdlDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(CurrentOperationName) &&
                    !Equals(ImportedWebServiceId, null))
                {
                    return $"'{CurrentOperationName}' in {ImportedWebServiceId}";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The Editable flags below are evaluated once, from the source type current when the
        /// controls are built.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var schemaSourceGroupBox = grp.AddGroupBox("&Schema source");
            var xsdSchemaColumn = AddSource(schemaSourceGroupBox, SchemaSourceType.XmlSchema, SelectXmlSchema, () => mappingDocument.XmlSchemaId?.ToString() ?? "");
            var wsdlColumn = AddSource(schemaSourceGroupBox, SchemaSourceType.WebServiceOperation, SelectWsdlFile, () => WsdlDescription);
            AddSource(schemaSourceGroupBox, SchemaSourceType.JsonStructure, SelectJsonStructure, () => mappingDocument.JsonStructureId?.ToString() ?? "");
            AddSource(schemaSourceGroupBox, SchemaSourceType.MessageDefinition, SelectMessageDefinition, () => mappingDocument.MessageDefinition?.DisplayName ?? "");

            // Lists the current schema's root elements; the getter finds the one whose
            // QualifiedName equals RootElementName, and choosing one stores that name and rebuilds
            // the tree.
            xsdSchemaColumn
                .AddComboBox("Start &at", mappingDocument.MxXmlSchema?.RootElements ?? Enumerable.Empty<IElement>(), elem => elem.DisplayName)
                .Editable(schemaSourceType == SchemaSourceType.XmlSchema)
                .Indent(10)
                .Get(() => mappingDocument.RootElementName != null ? mappingDocument.MxXmlSchema?.RootElements.FirstOrDefault(e => e.QualifiedName == mappingDocument.RootElementName) : null)
                .Set(v =>
                {
                    mappingDocument.RootElementName = v.QualifiedName;
                    UpdateTree();
                });

            // Only export mappings choose a request part, since it determines which part of the
            // operation's request is mapped.
            if (!mappingDocument.IsImport)
            {
                CreateRequestParts();

                wsdlColumn
                    .AddComboBox("Request pa&rt", requestParts, r => r.ToString())
                    .Editable(schemaSourceType == SchemaSourceType.WebServiceOperation)
                    .Indent(10)
                    .Get(() => RequestPart)
                    .Set(v =>
                    {
                        // Separator items sit between groups of parts; picking one leaves the
                        // document unchanged but still rebuilds the tree.
                        if (!v.IsSeparator && ExportMapping != null)
                        {
                            ExportMapping.IsHeader = v.IsHeader;
                            ExportMapping.ParameterName = v.ParameterName;
                        }

                        UpdateTree();
                    });
            }

            var elementSelectionGroupBox = grp.AddGroupBox("S&chema elements");

            // When the callback runs without an explicit rebuild just before it, the tree is
            // rebuilt from the stored mapping elements; the flag is then cleared either way.
            elementSelectionGroupBox.AddUserControl(() => elementTreeControl, _ =>
            {
                if (!disableAutoUpdateTreeOnce)
                {
                    AutoUpdateTree(true);
                }
                disableAutoUpdateTreeOnce = false;
            }, null, 350).Resizable();
        }

        /// <summary>
        /// Adds one table row: a single radio button for the source, a text box showing the current
        /// value with a button that runs the selector, and a third empty column that is returned so
        /// callers can add extra controls such as the root-element combo box.
        /// </summary>
        ColumnSpec AddSource(GroupBoxSpec schemaSourceGroupBox, SchemaSourceType forSchemaSourceType, Action selector, Func<string> getValue)
        {
            var table = schemaSourceGroupBox.AddTable();

            table
                .AddColumn(180, true)
                .AddRadioButtons(
                    $"rad{schemaSourceType}",
                    new[] { true },
                    _ => Utility.EnumUtil.GetCaption(forSchemaSourceType))
                .ShowLabel(false)
                .Get(() => schemaSourceType == forSchemaSourceType)
                .Set(v =>
                {
                    // Only the change to selected acts; the false sent when another radio is
                    // chosen is ignored.
                    if (v)
                    {
                        SetSchemaSource(forSchemaSourceType);
                        UpdateTree();
                    }
                });

            table
                .AddColumn(400, false)
                .AddTextBoxAndButton(
                    $"txt{schemaSourceType}",
                    "S&elect...",
                    selector,
                    schemaSourceType == forSchemaSourceType)
                .ShowLabel(false)
                .Get(getValue);

            return table.AddColumn(400, false);
        }

        /// <summary>
        /// Handles each of the four sources the same way: the chosen one gets its remembered
        /// identifier back, every other one has its non-null identifier remembered and is then
        /// cleared. Example: with schema S selected, choosing JSON stores S in
        /// previousXmlSchemaIdentifier and nulls XmlSchemaId; choosing XML again sets XmlSchemaId
        /// back to S. For the web service only the operation name and service identifier are kept,
        /// not ServiceName.
        /// </summary>
        void SetSchemaSource(SchemaSourceType value)
        {
            schemaSourceType = value;

            if (value == SchemaSourceType.XmlSchema)
            {
                mappingDocument.XmlSchemaId = previousXmlSchemaIdentifier;
                mappingDocument.RootElementName = previousRootElementName;
            }
            else
            {
                // Only non-null values are remembered, so leaving a source with no selection
                // doesn't erase the earlier pick.
                if (!Equals(mappingDocument.XmlSchemaId, null))
                {
                    previousXmlSchemaIdentifier = mappingDocument.XmlSchemaId;
                }
                mappingDocument.XmlSchemaId = null;

                if (mappingDocument.RootElementName != null)
                {
                    previousRootElementName = mappingDocument.RootElementName;
                }
                mappingDocument.RootElementName = null;
            }

            if (value == SchemaSourceType.WebServiceOperation)
            {
                mappingDocument.OperationName = previousCurrentOperationName;
                mappingDocument.ImportedWebServiceId = previousImportedWebServiceId;
            }
            else
            {
                if (mappingDocument.OperationName != null)
                {
                    previousCurrentOperationName = mappingDocument.OperationName;
                }
                mappingDocument.OperationName = null;

                if (!Equals(mappingDocument.ImportedWebServiceId, null))
                {
                    previousImportedWebServiceId = mappingDocument.ImportedWebServiceId;
                }
                mappingDocument.ImportedWebServiceId = null;
            }

            if (value == SchemaSourceType.JsonStructure)
            {
                mappingDocument.JsonStructureId = previousJsonStructureId;
            }
            else
            {
                if (!Equals(mappingDocument.JsonStructureId, null))
                {
                    previousJsonStructureId = mappingDocument.JsonStructureId;
                }
                mappingDocument.JsonStructureId = null;
            }

            if (value == SchemaSourceType.MessageDefinition)
            {
                mappingDocument.MessageDefinitionId = previousMessageDefinitionId;
            }
            else
            {
                if (!Equals(mappingDocument.MessageDefinitionId, null))
                {
                    previousMessageDefinitionId = mappingDocument.MessageDefinitionId;
                }
                mappingDocument.MessageDefinitionId = null;
            }
        }

        /// <summary>
        /// Finds the item matching the export mapping's header flag and parameter name; null for
        /// non-export documents or when nothing matches.
        /// </summary>
        MappingRequestPartItem RequestPart
        {
            get
            {
                if (ExportMapping != null)
                {
                    return requestParts.FirstOrDefault(r => r.IsHeader == ExportMapping.IsHeader && r.ParameterName == ExportMapping.ParameterName);
                }

                return null;
            }
        }

        /// <summary>
        /// Rebuilds from the document's current selection, not from stored mapping elements, then
        /// sets the flag so the following callback doesn't rebuild the tree a second time.
        /// </summary>
        private void UpdateTree()
        {
            AutoUpdateTree(false);
            disableAutoUpdateTreeOnce = true;
        }

        /// <summary>
        /// Clears the tree and rebuilds it from the document's root element. If no root node can be
        /// built while the active source has a selection, that selection is cleared and an error is
        /// shown, except for the operation case of an export. Problems reported on the root element
        /// are shown afterwards.
        /// </summary>
        private void AutoUpdateTree(bool initializeFromMappingElement)
        {
            elementTreeControl.RemoveTreeView();

            var rootElement = mappingDocument.GetRootElement();
            var rootElementNode = rootElement == null ? null : mappingDocument.GetRootElementNode(initializeFromMappingElement, rootElement);

            if (rootElementNode != null)
            {
                var structureNodeTree = new CheckedTree<ElementNode>(rootElementNode);
                elementTreeControl.CreateTreeView(structureNodeTree, schemaSourceType == SchemaSourceType.JsonStructure ? MappingType.Json : MappingType.Xml);
            }
            else if (schemaSourceType == SchemaSourceType.WebServiceOperation && !string.IsNullOrEmpty(CurrentOperationName))
            {
                // Dropping the operation name leaves the document with no usable operation; export
                // mappings get no message here.
                mappingDocument.OperationName = null;

                if (mappingDocument.IsImport)
                {
                    Dialogs.Error("The selected operation doesn't return anything, please select an operation that does.");
                }
            }
            else if (schemaSourceType == SchemaSourceType.XmlSchema && !Equals(mappingDocument.XmlSchemaId, null))
            {
                mappingDocument.XmlSchemaId = null;

                Dialogs.Error("The selected XML schema doesn't define any elements to " 
                    + (mappingDocument.IsImport ? "import." : "export."));
            }
            else if (schemaSourceType == SchemaSourceType.JsonStructure && !Equals(mappingDocument.JsonStructureId, null))
            {
                mappingDocument.JsonStructureId = null;

                Dialogs.Error("The selected JSON structure doesn't define any elements to "
                    + (mappingDocument.IsImport ? "import." : "export."));
            }
            else if (schemaSourceType == SchemaSourceType.MessageDefinition && !Equals(mappingDocument.MessageDefinitionId, null))
            {
                mappingDocument.MessageDefinitionId = null;

                Dialogs.Error("The selected message definition doesn't define any elements to "
                              + (mappingDocument.IsImport ? "import." : "export."));
            }

            elementTreeControl.SetVisibilities();

            // The messages below need a root element, so there is nothing more to report without
            // one.
            if (rootElement == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(rootElement.ErrorMessage))
            {
                Dialogs.Error("The selected element is not supported: " + rootElement.ErrorMessage);
            }

            // Warnings are raised only for exports from a non-JSON source, and they use the same
            // error dialog as errors.
            if (!mappingDocument.IsImport && schemaSourceType != SchemaSourceType.JsonStructure && !string.IsNullOrEmpty(rootElement.WarningMessage))
            {
                Dialogs.Error("The selected element is not supported: " + rootElement.WarningMessage);
            }
        }

        void SelectXmlSchema()
        {
            // No value means nothing was chosen and the document stays as it is; a value that is
            // itself null clears the schema.
            var result = CommonSelectors.SelectDocument(mappingDocument, mappingDocument.MxXmlSchema, true);

            if (!result.HasValue)
            {
                return;
            }

            var schema = result.Value;

            mappingDocument.XmlSchemaId = schema?.Identifier;
            // Read after XmlSchemaId is assigned, and defaults the start element to the first root
            // element, or null when there is none.
            mappingDocument.RootElementName = mappingDocument.MxXmlSchema?.RootElements.FirstOrDefault()?.QualifiedName;

            UpdateTree();
        }

        void SelectJsonStructure()
        {
            var result = CommonSelectors.SelectDocument(mappingDocument, mappingDocument.JsonStructure, true);

            if (!result.HasValue)
            {
                return;
            }

            var schema = result.Value;

            mappingDocument.JsonStructureId = schema?.Identifier;

            UpdateTree();
        }

        void SelectMessageDefinition()
        {
            var result = MessageDefinitionSelector.Select(mappingDocument, mappingDocument.MessageDefinition);

            if (!result.HasValue)
            {
                return;
            }

            var schema = result.Value;

            mappingDocument.MessageDefinitionId = schema?.Identifier;

            UpdateTree();
        }

        /// <summary>
        /// The dialog opens on the current identifier, service and operation. On OK these are
        /// copied into the document, with the service name taken from the operation's container.
        /// </summary>
        void SelectWsdlFile()
        {
            using (var form = new SelectOperationForm(mappingDocument, ImportedWebServiceId, CurrentServiceName, CurrentOperationName))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var operationInfo = form.SelectedOperation;
                mappingDocument.ImportedWebServiceId = operationInfo?.ImportedWebServiceIdentifier;
                mappingDocument.ServiceName = operationInfo?.Container.Name;
                mappingDocument.OperationName = operationInfo?.Name;

                if (ExportMapping != null)
                {
                    // Rebuilds the request parts for the new operation and selects the first one.
                    // This is never a separator, because separators are only added after existing
                    // items. An empty list gives IsHeader false and no parameter name.
                    CreateRequestParts();

                    var requestPart = requestParts.FirstOrDefault();
                    ExportMapping.IsHeader = requestPart?.IsHeader ?? false;
                    ExportMapping.ParameterName = requestPart?.ParameterName;
                }

                UpdateTree();
            }
        }

        /// <summary>
        /// Order is the header request element, the body request element, then non-primitive header
        /// parameters, then non-primitive body parameters, with a separator before each parameter
        /// group when items already exist. Example: both elements, header parameter H, body
        /// parameters A and B give [header, body, separator, H, separator, A, B]. The list is left
        /// empty when there is no operation or the document is not an export mapping.
        /// </summary>
        private void CreateRequestParts()
        {
            var items = new List<MappingRequestPartItem>();
            var operationInfo = OperationInfo;

            if (operationInfo == null || ExportMapping == null)
            {
                requestParts.Clear();
                requestParts.AddRange(items);
                return;
            }

            AddRequestPartItem(items, operationInfo, true);
            AddRequestPartItem(items, operationInfo, false);
            AddParameterItems(items, operationInfo, true);
            AddParameterItems(items, operationInfo, false);

            requestParts.Clear();
            requestParts.AddRange(items);
        }

        static void AddRequestPartItem(List<MappingRequestPartItem> items, IOperationInfo operationInfo, bool isHeader)
        {
            var requestElement = operationInfo.GetRequestElement(isHeader);
            if (requestElement != null)
            {
                items.Add(new MappingRequestPartItem(isHeader));
            }
        }

        static void AddParameterItems(List<MappingRequestPartItem> items, IOperationInfo operationInfo, bool isHeader)
        {
            // Primitive parameters are left out, so a group can end up empty and add nothing.
            var parameters = operationInfo.GetComplexParameters(isHeader).Where(p => !p.IsPrimitive).ToList();

            if (!parameters.Any())
            {
                return;
            }

            if (items.Any())
            {
                items.Add(new MappingRequestPartItem());
            }

            items.AddRange(parameters.Select(p => new MappingRequestPartItem(isHeader, p.ParameterName)));
        }

        /// <summary>
        /// First requires the active source to resolve to a schema, operation, structure or
        /// definition, then requires the tree's first root node to validate. An unknown source type
        /// throws. The document is changed only when both checks pass.
        /// </summary>
        public override bool OnOKPressed()
        {
            switch (schemaSourceType)
            {
                case SchemaSourceType.XmlSchema:
                    if (mappingDocument.MxXmlSchema == null)
                    {
                        Dialogs.Error("Please select a valid XML schema.");
                        return false;
                    }
                    break;

                case SchemaSourceType.WebServiceOperation:
                    if (OperationInfo == null)
                    {
                        if (mappingDocument.IsImport)
                        {
                            Dialogs.Error("Please select a valid web service operation.");
                        }
                        else
                        {
                            Dialogs.Error("Please select a valid web service operation and request part.");
                        }
                        return false;
                    }
                    break;

                case SchemaSourceType.JsonStructure:
                    if (mappingDocument.JsonStructure == null)
                    {
                        Dialogs.Error("Please select a valid JSON structure.");
                        return false;
                    }
                    break;

                case SchemaSourceType.MessageDefinition:
                    if (mappingDocument.MessageDefinition == null)
                    {
                        Dialogs.Error("Please select a valid message definition.");
                        return false;
                    }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            var validateSuccess = false;
            // A missing tree or one with no root views counts as a validation failure.
            if (elementTreeControl.ElementTreeView != null && elementTreeControl.ElementTreeView.RootNodeViews.Any())
            {
                validateSuccess = elementTreeControl.ElementTreeView.RootNodeViews[0].Node.Validate();
            }

            if (!validateSuccess)
            {
                // Keeps the user's edited tree from being rebuilt out of the stored mapping
                // elements when the form stays open.
                disableAutoUpdateTreeOnce = true;
                return false;
            }

            CommitChanges();
            return true;
        }

        void CommitChanges()
        {
            // The generator receives the node behind the root's first child; the cast yields null
            // if that tag is not an ElementNodeView.
            var structureNode = (elementTreeControl.Root.Children[0].Tag as ElementNodeView)?.Node;

            MappingElementGenerator generator = new MappingElementGenerator(mappingDocument);
            generator.CreateMappingElements(structureNode);
        }

        public override string HelpPageName => "select--elements";
    }
}
