/*
 * Microflow action that imports an XML file document through an XML-to-domain mapping. This class
 * holds the file variable name. The chosen mapping, the result variable and their checks live in
 * the ResultHandling object built in the constructor, and the variable-related members forward to
 * it. A mapping can be set through the context-menu selector or by dropping an import mapping onto
 * the action; both paths go through SetMappingId.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Microflows", "ImportXmlAction"), UINameAttribute("Import XML")]
	public class ImportXmlAction : MicroflowAction, IContextMenu, IUseVariable, IVariableSource, IResultHandlingContainer
	{
		/// <summary>
		/// The name starts empty. Check reports an empty name as an error, while GetCaption and
		/// GetUsedVariables skip it.
		/// </summary>
		readonly UndoAware<String> _xmlDocumentVariableName;
		readonly UndoAware<Boolean> _isValidationRequired;

		public ImportXmlAction(ActionActivity container) : 
			base(container)
		{
			_xmlDocumentVariableName = new UndoAware<string>(this, "");
			ResultHandling = new ResultHandling(this);
			_isValidationRequired = new UndoAware<bool>(this, false);
		}

		[ModelProperty("ResultHandling", RetentionType.WithModule)]
		public ResultHandling ResultHandling { get; set; }

		[ModelProperty("XmlDocumentVariableName", RetentionType.WithModule)]
		public String XmlDocumentVariableName
		{
			get { return _xmlDocumentVariableName.Value; }
			set { UndoManager.PropDo(this, "XML document variable name", () => _xmlDocumentVariableName.Value = value); }
		}

		[ModelProperty("ImportMapping", RetentionType.ID)]
		public ImportMappingIdentifier OldImportMappingId { get; set; }

		[ModelProperty("ParameterVariableName", RetentionType.ID)]
		public String OldParameterVariableName { get; set; }

		[ModelProperty("IsValidationRequired", RetentionType.WithModule)]
		public bool IsValidationRequired
		{
			get { return _isValidationRequired.Value; }
			set { _isValidationRequired.Value = value; }
		}

		ImportMapping ImportMapping
		{
			get
			{
				// Returns null when no mapping call exists, and the go-to menu item is then
				// disabled.
				if (ResultHandling.ImportMappingCall == null)
					return null;
				return ResultHandling.ImportMappingCall.Mapping;
			}
		}

		public ResultHandlingConfig ResultHandlingConfig
		{
			// A new default config is created on every read, so changes made to the returned
			// object are not kept.
			get { return new ResultHandlingConfig(); }
		}

		public String VariableName
		{
			get { return ResultHandling.ResultVariableName; }
			// Only the name changes; the current StoreInVariable flag is passed back unchanged.
			set { ResultHandling.SetStoreInVariable(ResultHandling.StoreInVariable, value); }
		}

		public DataType VariableDataType
		{
			get { return ResultHandling.VariableDataType; }
		}

		#region IContextMenu Members

		public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			var list = new List<ToolStripItem>();

			var selectImportMapping = new ToolStripMenuItem("Select XML-to-domain mapping...", ImageRegistry.Get(typeof(ImportMapping)), (s, e) => SelectImportMapping());
			list.Add(selectImportMapping);

			String text = "Go to XML-to-domain mapping";
			// For example, a mapping whose string form is M gives the text "Go to XML-to-domain
			// mapping (M)".
			if (ImportMapping != null)
				text += String.Format(" ({0})", ImportMapping);

			var gotoImportMapping = new ToolStripMenuItem(text, null, (s, e) => DocumentUtil.Edit(ImportMapping));
			// The item is disabled when no mapping is set, so its click handler does not run with
			// a null mapping.
			gotoImportMapping.Enabled = ImportMapping != null;
			list.Add(gotoImportMapping);
			return list;
		}

		void SelectImportMapping()
		{
			var mapping = CommonSelectors.SelectDocument<ImportMapping>(this, ImportMapping);
			// No value means nothing was chosen, so the mapping stays as it is; a null value means
			// the mapping is cleared.
			if (!mapping.HasValue)
				return;
			var id = mapping.Value == null ? null : mapping.Value.Identifier;
			SetMappingId(id);
		}

		private void SetMappingId(ImportMappingIdentifier mappingId)
		{
			UndoManager.PropDo(this, "mapping",
				() =>
				{
					// A null ID removes the whole mapping call rather than leaving a call with no
					// mapping.
					if (mappingId == null)
					{
						ResultHandling.ImportMappingCall = null;
						return;
					}
					// An existing call is reused so that its other settings survive a change of
					// mapping.
					var call = ResultHandling.ImportMappingCall ?? new ImportMappingCall(ResultHandling);
					call.MappingId = mappingId;
					ResultHandling.ImportMappingCall = call;
				});
		}

		#endregion

		#region MicroflowAction Members

		public override void Edit()
		{
			ViewParameters parameters = new ViewParameters();
			parameters.AddParameter("ImportXmlAction", this);
			ViewFactory.CreateView(ViewType.ImportXmlActionForm, parameters);
		}

		public override void Check(IProblems problems)
		{
			// An empty name is an error. A name that matches no variable in scope passes this
			// check without a report.
			if (XmlDocumentVariableName == "")
			{
				problems.AddError("No file document specified.").At(this);
			}
			else
			{
				// When the variable is found, its type must be or derive from the system file
				// document.
				var fileVariable = (Container).FindScopeVariable(XmlDocumentVariableName);
				DataType expectedXmlDocumentType = DataType.Object(SystemModule.FileDocumentId);
				// For example, a variable whose type derives from the system file document passes,
				// while any unrelated entity type gets an error that names both types.
				if (fileVariable != null && !fileVariable.DataType.CanBeUsedAs(this, expectedXmlDocumentType))
				{
					problems.AddError("Variable type should be or derive from {0}, but is a {1}.", SystemModule.FileDocumentId,
									  fileVariable.DataType).At(this);
				}
			}

			// Result handling is checked whether or not the file variable is valid.
			ResultHandling.Check(problems, true, true);
		}

		public void RenameVariable(string oldName, string newName)
		{
			if (XmlDocumentVariableName == oldName)
			{
				XmlDocumentVariableName = newName;
			}

			ResultHandling.RenameVariable(oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			var result = new List<string>();

			if (XmlDocumentVariableName != "")
			{
				result.Add(XmlDocumentVariableName);
			}

			ResultHandling.GetUsedVariables(result);

			return result;
		}

		public override String GetCaption()
		{
			String caption = "Import XML document";
			// For example, the variable MyFile gives the caption "Import XML document MyFile".
			if (XmlDocumentVariableName != "")
				caption += " " + XmlDocumentVariableName;
			return caption;
		}

		public override String GetHelpPageName()
		{
			return "Import+XML";
		}

		public override Result Accepts(object obj)
		{
			if (obj is ImportMapping)
				return Result.Success();
			return Result.Failure("Only XML-to-domain mappings can be dropped on an import XML activity.");
		}

		public override void Drop(Object obj, Point location)
		{
			// The cast relies on Accepts having admitted only ImportMapping objects.
			SetMappingId(((ImportMapping)obj).Identifier);
		}

		public override List<Node> GetConnectorNodes()
		{
			return Trees.GetDocumentNodes<ImportMapping>(this, true, ModuleCategory.ImportExportMapping);
		}
		#endregion
	}
}
