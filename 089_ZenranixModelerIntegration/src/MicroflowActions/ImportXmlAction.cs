/*
 * Models an Import XML microflow activity that reads a file document variable, named by
 * XmlDocumentVariableName, and passes it to a ResultHandling object that holds the chosen import
 * mapping call and the output variable. Property setters run through UndoManager.PropDo, so each
 * change is one undoable step. The mapping can be set in three ways: from the context menu, by
 * dropping an ImportMapping on the activity, or in the form that Edit opens. Check, RenameVariable
 * and GetUsedVariables first handle the input variable themselves and then hand the same job to
 * ResultHandling for the output side.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	[ModelClass(ModelLayers.Microflows, "ImportXmlAction")]
	[UIName("Import XML")]
	public class ImportXmlAction : MicroflowAction, IContextMenu, IUseVariable, IVariableSource, IResultHandlingContainer
	{
		/// <summary>
		/// Wrapped in UndoAware so the value takes part in undo; it starts as the empty string,
		/// which Check, GetUsedVariables and GetCaption all treat as not set.
		/// </summary>
		readonly UndoAware<string> _xmlDocumentVariableName;
		ResultHandling resultHandling;

		public ImportXmlAction(ActionActivity container)
			: base(container)
		{
			this._xmlDocumentVariableName = new UndoAware<string>(this, "");
			resultHandling = new ResultHandling(this);
		}

		public ResultHandlingConfig ResultHandlingConfig
		{
			// A new config is built on every read; nothing is cached.
			get { return new ResultHandlingConfig(null); }
		}

		[ModelProperty("ResultHandling", RetentionType.Optional)]
		public ResultHandling ResultHandling
		{
			get { return resultHandling; }
			set { resultHandling = value; }
		}





		[ModelProperty("XmlDocumentVariableName", RetentionType.Optional)]
		public string XmlDocumentVariableName
		{
			get
			{
				return this._xmlDocumentVariableName.Value;
			}
			set
			{
				UndoManager.PropDo(this, "XML document variable name",
					() => { this._xmlDocumentVariableName.Value = value; });
			}
		}

		[ModelProperty("ImportMapping", RetentionType.KnownModule)]
		public ImportMappingIdentifier OldImportMappingId { get; set; }

		[ModelProperty("ParameterVariableName", RetentionType.KnownModule)]
		public string OldParameterVariableName { get; set; }

		/// <summary>
		/// Runs as a single undoable step. A null id removes the mapping call. Otherwise an
		/// existing call is reused and only its MappingId changes, so its other settings survive; a
		/// new call is created only when none exists yet.
		/// </summary>
		void SetMappingId(ImportMappingIdentifier mappingId) {
			UndoManager.PropDo(this, "mapping", delegate {
				if(mappingId == null)
					ResultHandling.ImportMappingCall = null;
				else {
					var mappingCall = ResultHandling.ImportMappingCall ?? new ImportMappingCall(ResultHandling);
					mappingCall.MappingId = mappingId;
					ResultHandling.ImportMappingCall = mappingCall;
				}
			});
		}
	
		public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			var tsItems = new List<ToolStripItem>();

			// Resolved once when the menu is built and captured by both items, so the go-to item
			// opens the mapping that was current at that moment.
			var mapping = ResultHandling.ImportMappingCall.Apply(imc => imc.Mapping);

			var editItem = new ToolStripMenuItem("Select XML-to-domain mapping...", ImageRegistry.Get(typeof(ImportMapping)), delegate
			{
				var newMapping = CommonSelectors.SelectDocument(this, mapping, true, null, null, ModuleCategory.XML);
				// The mapping changes only when the selector returns a value.
				if (newMapping.HasValue)
					SetMappingId(newMapping.Value.Apply(im => im.Identifier));
			});
			tsItems.Add(editItem);

			var gotoCaption = "Go to XML-to-domain mapping";
			// With a mapping set, the caption gets its name in parentheses; without one, the item
			// keeps the bare caption and is disabled.
			if (mapping != null) gotoCaption += " (" + mapping + ")";
			var gotoItem = new ToolStripMenuItem(gotoCaption, null, (s, e) => DocumentUtil.Edit(mapping));
			gotoItem.Enabled = mapping != null;
			tsItems.Add(gotoItem);

			return tsItems;
		}

		public override void Edit()
		{
			ImportXmlActionForm.Show(this);
		}

		public override void Check(Problems problems)
		{
			// An error about the input variable does not stop the result-handling check at the
			// end, so every problem is reported in one pass.
			if (XmlDocumentVariableName == "")
			{
				problems.AddError("No file document specified.").At(this);
			}
			else
			{
				var var = Container.FindScopeVariable(XmlDocumentVariableName);
				var type = DataType.Object(SystemModule.FileDocumentId, this);
				// A missing variable is reported. Subtypes of the system file
				// document are also accepted.
				if (var == null)
				{
					problems.AddError("Variable {0} could not be found.", XmlDocumentVariableName).At(this);
				}
				else if (!var.DataType.CanBeUsedAs(type))
				{
					problems.AddError("Variable type should be or derive from {0}, but is a {1}.", SystemModule.FileDocumentId, var.DataType).At(this);
				}
			}

			this.ResultHandling.Check(problems, true, true);
		}

		public void RenameVariable(string oldName, string newName)
		{
			// Only an exact match of the input name is renamed, through the undoable setter;
			// ResultHandling then renames any use on the output side.
			if (XmlDocumentVariableName == oldName)
			{
				XmlDocumentVariableName = newName;
			}
			ResultHandling.RenameVariable(oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			var used = new List<string>();
			// An empty name is left out so an unset input is not listed; ResultHandling appends
			// its own names to the same list.
			if (XmlDocumentVariableName != "")
			{
				used.Add(XmlDocumentVariableName);
			}
			ResultHandling.GetUsedVariables(used);
			return used;
		}

		public override string GetCaption()
		{
			// For example, with the variable name Doc the caption is "Import XML document Doc".
			string caption = "Import XML document";
			if (XmlDocumentVariableName != "")
			{
				caption += " " + XmlDocumentVariableName;
			}
			return caption;
		}

		public override string GetHelpPageName() {
			return "Import+XML";
		}

		public override Result Accepts(object obj) {
			// Gates drag-and-drop: only ImportMapping objects are accepted, and any other object
			// gets a failure message.
			if(!(obj is ImportMapping))
				return Result.Failure("Only XML-to-domain mappings can be dropped on an import XML activity.");
			return Result.Success();
		}

		public override void Drop(object obj, Point location) {
			// Casts without a type check, so it expects only objects that Accepts let through.
			var mapping = (ImportMapping) obj;
			SetMappingId(mapping.Identifier);
		}

		public override List<Node> GetConnectorNodes()
		{
			return this.GetDocumentNodes<ImportMapping>(true, ModuleCategory.XML);
		}

		public string VariableName
		{
			get { return this.ResultHandling.ResultVariableName; }
			// Keeps the current StoreInVariable flag and changes only the result variable's name.
			set { this.ResultHandling.SetStoreInVariable( this.ResultHandling.StoreInVariable, value ); }
		}

		public DataType VariableDataType
		{
			get { return this.ResultHandling.VariableDataType; }
		}
	}
}
