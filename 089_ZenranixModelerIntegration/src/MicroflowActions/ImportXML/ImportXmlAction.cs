/*
 * Implements the Import XML microflow action. It stores the name of the variable that supplies the
 * XML file document. It hands the mapping, the result variable and the range to a ResultHandling
 * object created in the constructor. Mapping choices made from the context menu or by dropping an
 * ImportMapping go through SetMappingId, which creates, updates or clears the ImportMappingCall
 * inside one undoable change. Check, RenameVariable, GetUsedVariables and CollectUsages all pass
 * on to ResultHandling, and the first three also act on the action's own input variable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions.ImportXML {
    [UINameAttribute("Import XML")]
    [ModelClassAttribute("Microflows", "ImportXmlAction")]
    public class ImportXmlAction : MicroflowAction, IContextMenu, IUseVariable, IVariableSource, IResultHandlingContainer {
        /// <summary>
        /// Undo-aware so that edits join the undo history. An empty string means no document
        /// variable is chosen: Check reports it, and GetCaption and GetUsedVariables skip it.
        /// </summary>
        private readonly UndoAware<string> _xmlDocumentVariableName;
        private ResultHandling resultHandling;
        private ImportMappingIdentifier oldMappingId;
        private string oldParameterVariableName;


        public ImportXmlAction(ActionActivity container) : base(container) {
            _xmlDocumentVariableName = new UndoAware<string>(this, "");
            resultHandling = new ResultHandling(this);
        }

        public ResultHandlingConfig ResultHandlingConfig {
            get { return new ResultHandlingConfig(null); }
        }

        [ModelProperty("ResultHandling", RetentionType.Detail)]
        public ResultHandling ResultHandling {
            get { return resultHandling; }
            set { resultHandling = value; }
        }

        [ModelProperty("XmlDocumentVariableName", RetentionType.Detail)]
        public string XmlDocumentVariableName {
            get { return _xmlDocumentVariableName.Value; }
            set {
                // PropDo records the assignment as one undoable step with this label.
                UndoManager.PropDo(this, "XML document variable name", () => {
                    _xmlDocumentVariableName.Value = value;
                });
            }
        }

        [ModelProperty("ImportMapping", RetentionType.Model)]
        public ImportMappingIdentifier OldImportMappingId {
            get { return oldMappingId; }
            set { oldMappingId = value; }
        }

        [ModelProperty("ParameterVariableName", RetentionType.Model)]
        public string OldParameterVariableName {
            get { return oldParameterVariableName; }
            set { oldParameterVariableName = value; }
        }

        /// <summary>
        /// A null identifier removes the whole ImportMappingCall rather than leaving an empty call.
        /// A non-null identifier reuses an existing call, so its range and parameter variable
        /// survive a mapping change, or creates one under ResultHandling. Creating the call and
        /// setting its id happen in the same PropDo, so one undo reverts both.
        /// </summary>
        private void SetMappingId(ImportMappingIdentifier mappingId) {
            UndoManager.PropDo(this, "mapping", () => {
                if (mappingId == null) {
                    ResultHandling.ImportMappingCall = null;
                }
                else {
                    var imc = ResultHandling.ImportMappingCall ??
                              (ResultHandling.ImportMappingCall = new ImportMappingCall(ResultHandling));
                    imc.MappingId = mappingId;
                }
            });
        }

        public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location) {
            var result = new List<ToolStripItem>();
            // The mapping is read once, when the menu is built, so both items act on the mapping
            // that was current at that moment.
            var mapping = ResultHandling.ImportMappingCall.Apply(imc => imc.Mapping);
            var menu = new ToolStripMenuItem("Select XML-to-domain mapping...",
                ImageRegistry.Get(typeof(ImportMapping)),
                (s, e) => {
                    var buildingBlock =
                        this.SelectDocument(mapping);
                    // Only a confirmed selection changes the mapping; its identifier goes through
                    // SetMappingId.
                    if (buildingBlock.HasValue)
                        SetMappingId(buildingBlock.Value.Apply(bb => bb.Identifier));
                });
            result.Add(menu);
            var selectedBuildingBlockCaption = "Go to XML-to-domain mapping";
            if (mapping != null)
                selectedBuildingBlockCaption += " (" + mapping + ")";
            // The item is disabled when no mapping is set, which keeps the handler from calling
            // Edit on null.
            menu = new ToolStripMenuItem(selectedBuildingBlockCaption, null,
                (s, e) => { mapping.Edit(); }) {Enabled = mapping != null};
            result.Add(menu);
            return result;
        }

        public override void Edit() {
            ImportXmlActionForm.Show(this);
        }

        public override void CollectUsages(Usages usages) {
            ResultHandling.CollectUsages(usages);
        }

        /// <summary>
        /// The input must be named, be in scope, and have a type usable as the system FileDocument
        /// entity or one derived from it. For example, a variable of a FileDocument subtype passes.
        /// Result handling is checked whether or not the input is valid.
        /// </summary>
        public override void Check(Problems problems) {
            if (XmlDocumentVariableName == "")
                problems.AddError("No file document specified.").At(this);
            else {
                var var = Container.FindScopeVariable(XmlDocumentVariableName);
                var fileDocument = DataType.Object(SystemModule.FileDocumentId, this);
                if (var == null)
                    problems.AddError("Variable {0} is not in scope.", XmlDocumentVariableName).At(this);
                else if (!var.DataType.CanBeUsedAs(fileDocument))
                    problems.AddError("Variable type should be or derive from {0}, but is a {1}.",
                        SystemModule.FileDocumentId, var.DataType).At(this);
            }

            ResultHandling.Check(problems, true, true);
        }

        /// <summary>
        /// Both the input variable and the result handling are renamed, so a name used in both
        /// places is updated everywhere.
        /// </summary>
        public void RenameVariable(string oldName, string newName) {
            if (XmlDocumentVariableName == oldName)
                XmlDocumentVariableName = newName;
            ResultHandling.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// The input variable comes first in the list, followed by whatever ResultHandling adds.
        /// </summary>
        public IList<string> GetUsedVariables() {
            var result = new List<string>();
            if (XmlDocumentVariableName != "")
                result.Add(XmlDocumentVariableName);

            ResultHandling.GetUsedVariables(result);
            return result;
        }

        public override string GetCaption() {
            var text = "Import XML document";
            if (XmlDocumentVariableName != "")
                text += " " + XmlDocumentVariableName;
            return text;
        }

        public override string GetHelpPageName() {
            return "Import+XML";
        }

        public override Result Accepts(object obj) {
            if (!(obj is ImportMapping))
                return Result.Failure("Only XML-to-domain mappings can be dropped on an import XML activity.");
            return Result.Success();
        }

        /// <summary>
        /// Casts without a type check, so it depends on Accepts having rejected anything that is
        /// not an ImportMapping.
        /// </summary>
        public override void Drop(object obj, Point location) {
            SetMappingId(((ImportMapping) obj).Identifier);
        }

        public override List<Node> GetConnectorNodes() {
            return this.GetDocumentNodes<ImportMapping>();
        }

        public string VariableName {
            get { return ResultHandling.ResultVariableName; }
            // Keeps the current store-in-variable flag and changes only the name.
            set { ResultHandling.SetStoreInVariable( ResultHandling.StoreInVariable, value); }
        }

        public DataType VariableDataType {
            get { return ResultHandling.VariableDataType; }
        }
    }
}
