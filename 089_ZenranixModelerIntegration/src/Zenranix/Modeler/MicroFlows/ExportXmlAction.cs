/*
 * Microflow action that exports data to XML through a domain-to-XML mapping. It holds the mapping
 * reference, the name of the variable passed as the mapping's parameter, and a replaceable output
 * method. It delegates its caption and produced variable to that output method, along with part of
 * its checks, renames and used variables. Editing goes through ExportXmlActionForm in a
 * transaction. A mapping can also be set from the context menu or by dropping one on the activity.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.MicroflowActions;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.MicroFlows
{
    [ModelClass("Microflows", "ExportXmlAction")]
    [UIName("Export XML")]
    public class ExportXmlAction : MicroflowAction, IContextMenu, IUseVariable, IMaybeVariableSource, IHasUsages
    {
        private readonly UndoAware<ExportMappingIdentifier> _exportMappingId;
        private readonly UndoAware<string> _parameterVariableName;
        private readonly UndoAware<OutputMethod> _outputMethod;
        /// <summary>
        /// A plain field, not undo-aware. It backs the read-only OutputDocumentVariableName
        /// property, which ExportXmlOutputConversion copies into the file-document output method.
        /// </summary>
        private string oldOutputVariableName;

        public ExportXmlAction(ActionActivity container)
            : base(container)
        {
            _exportMappingId = new UndoAware<ExportMappingIdentifier>(this, null);
            _parameterVariableName = new UndoAware<string>(this, "");
            // A new action starts with no mapping, no parameter and a FileDocumentExport output
            // with an empty target, so Check reports errors until it is configured.
            _outputMethod = new UndoAware<OutputMethod>(this, new FileDocumentExport(this));
        }

        private ExportMapping ExportMapping
        {
            // Resolves the identifier against this action. It supplies the selection dialog's
            // current mapping and decides whether the go-to item is enabled.
            get { return ExportMappingId.ApplyResolve(this); }
        }

        [ModelProperty("ExportMapping")]
        public ExportMappingIdentifier ExportMappingId
        {
            get { return _exportMappingId.Value; }
            set { _exportMappingId.Value = value; }
        }

        [ModelProperty("ParameterVariableName")]
        public string ParameterVariableName
        {
            get { return _parameterVariableName.Value; }
            set { _parameterVariableName.Value = value; }
        }

        [ModelProperty("OutputMethod")]
        public OutputMethod OutputMethod
        {
            get { return _outputMethod.Value; }
            set { _outputMethod.Value = value; }
        }

        [ModelProperty("OutputDocumentVariableName", RetentionType.ReadOnly)]
        public string OldOutputVariableName
        {
            get { return oldOutputVariableName; }
            set { oldOutputVariableName = value; }
        }

        public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();

            ToolStripMenuItem selectMappingMi = new ToolStripMenuItem("Select domain-to-XML mapping...", ImageRegistry.Get(typeof(ExportMapping)), delegate
            { 
                // An empty option means the selection was cancelled, while an option holding null
                // clears the mapping.
                Option<ExportMapping> selectResult = CommonSelectors.SelectDocument(this, ExportMapping, true, null);
                // This change is made directly from the menu rather than inside the edit dialog,
                // so it is wrapped in UndoManager.PropDo with the label "mapping".
                if (selectResult.HasValue)
                    UndoManager.PropDo(this, "mapping", () => ExportMappingId = selectResult.Value == null ? null : selectResult.Value.Identifier);
            });
            items.Add(selectMappingMi);

            string goToMappingMiText = "Go to domain-to-XML mapping";
            // For example, a mapping identifier that prints as M gives "Go to domain-to-XML
            // mapping (M)".
            if (ExportMappingId != null)
                goToMappingMiText = goToMappingMiText + " (" + ExportMappingId + ")";
            ToolStripMenuItem goToMappingMi = new ToolStripMenuItem(goToMappingMiText, null, delegate
            { 
                DocumentUtil.Edit(ExportMappingId.Resolve(this), null, false); 
            });
            // The item is disabled when no mapping is set or the identifier no longer resolves, so
            // the click handler only runs with a resolvable mapping.
            goToMappingMi.Enabled = ExportMapping != null;
            items.Add(goToMappingMi);
            
            return items;
        }

        public override void Edit()
        {
            // Create specification
            ExportXmlActionForm spec = new ExportXmlActionForm(this);

            // Show configuration form and commit changes if OK is pressed
            FormSpecUtil.ShowDialogInTransaction(spec, this, "edit 'export XML' action");
        }

        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            // Records the mapping reference so that usage lookups for the mapping find this
            // action.
            usages.AddUsage(this, ExportMappingId);
        }

        /// <summary>
        /// Mapping problems are added first and the output method's own problems after, so one
        /// check can report several errors.
        /// </summary>
        public override void Check(Problems problems)
        {
            // Check mapping parameter type
            if (ExportMappingId == null)
            {
                problems.AddError("No domain-to-XML mapping specified.").At(this);
            }
            else
            {
                ExportMapping mapping = ExportMappingId.Resolve(this);
                if (mapping == null)
                    problems.AddError("Domain-to-XML mapping {0} could not be found.", ExportMappingId).At(this);
                else if (mapping.HasParameter)
                {
                    // With a parameterized mapping, the parameter must be named, in scope and of a
                    // usable type, and each failure gives its own error.
                    if (ParameterVariableName == "")
                        problems.AddError("No domain-to-XML mapping parameter specified.").At(this);
                    else
                    {
                        Variable variable = ((MicroFlowObject)Container).ScopeVariables.Find(v => v.Name == ParameterVariableName);
                        if (variable == null)
                            problems.AddError("Domain-to-XML mapping parameter variable '{0}' is not available.", ParameterVariableName).At(this);
                        else if (!variable.DataType.CanBeUsedAs(mapping.ParameterDataType))
                            problems.AddError("Parameter of domain-to-XML mapping should be of type {0}, but is of type {1}.", mapping.ParameterDataType, variable.DataType).At(this);
                    }
                }
                else
                {
                    // A mapping without a parameter must have an empty parameter name, so a name
                    // left over after switching mappings is reported.
                    if (ParameterVariableName != "")
                        problems.AddError("Domain-to-XML mapping parameter specified even though it has no parameter.").At(this);
                }
            }

            // Check output method
            if (OutputMethod != null)
                OutputMethod.Check(problems);
        }

        public void RenameVariable(string oldName, string newName)
        {
            // Renames the parameter on an exact match, then lets the output method rename its own
            // reference.
            if (ParameterVariableName == oldName)
                ParameterVariableName = newName;
            OutputMethod.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            // The output method's variables come first, then the parameter name if one is set;
            // duplicates are kept.
            List<string> list = new List<string>(OutputMethod.GetUsedVariables());
            if (ParameterVariableName != "")
                list.Add(ParameterVariableName);
            return list;
        }

        public override string GetCaption()
        {
            // The caption comes entirely from the output method, for example "Export XML document
            // (Doc)" for a file-document target.
            return OutputMethod.GetCaption();
        }

        public override string GetHelpPageName()
        {
            return "Export+XML";
        }

        public override Result Accepts(object obj)
        {
            // Any object that is not a mapping is refused with a message.
            if (!(obj is ExportMapping))
                return Result.Failure("Only domain-to-XML mappings can be dropped on an export XML activity.");
            return Result.Success();
        }

        public override void Drop(object obj, Point location)
        {
            // The cast matches the only type Accepts lets through.
            ExportMappingId = ((ExportMapping)obj).Identifier;
        }

        public VariableDefinition Variable
        {
            // Null when the output method is a FileDocumentExport.
            get { return OutputMethod.Variable; }
        }
    }
}
