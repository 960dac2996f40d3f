/*
 * Output method that writes the exported XML into an existing FileDocument variable named by
 * TargetDocumentVariableName. It defines no new variable, so Variable returns null, while Check,
 * RenameVariable and GetUsedVariables all work through that one name. The nested FormPart offers
 * scope variables whose type can be used as System.FileDocument and does no checks of its own at
 * commit time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions.ExportXML
{
	[ModelClass("ExportXmlAction", "FileDocumentExport")]
	class FileDocumentExport : OutputMethod
	{
		/// <summary>
		/// Wrapped in UndoAware with an empty default; the empty string, not null, means no target
		/// has been chosen.
		/// </summary>
		private readonly UndoAware<string> _targetDocumentVariableName;

		public FileDocumentExport(ExportXmlAction container)
			: base(container)
		{
			_targetDocumentVariableName = new UndoAware<string>(this, "");
		}

		[ModelProperty("TargetDocumentVariableName", RetentionType.Maintain)]
		public string TargetDocumentVariableName
		{
			get { return _targetDocumentVariableName.Value; }
			set { _targetDocumentVariableName.Value = value; }
		}

		public override VariableDefinition Variable
		{
			get { return null;
			}
		}

		public override void Check(Problems problems)
		{
			// Three outcomes: empty name, unknown variable, or a variable whose type cannot be
			// used as FileDocument; each adds one error placed at this output method.
			if(TargetDocumentVariableName == "")
			{
				problems.AddError("No XML document specified.").At(this);
			}
			else
			{
				// An unknown name makes targetVariable null; that is reported as an error.
				var targetVariable = Container.Container.FindScopeVariable(TargetDocumentVariableName);
				var fileDocumentType = DataType.Object(SystemModule.FileDocumentId, this);
				if (targetVariable == null)
				{
					problems.AddError("Variable '{0}' does not exist.", TargetDocumentVariableName).At(this);
				}
				else if (!targetVariable.DataType.CanBeUsedAs(fileDocumentType) )
				{
					problems.AddError("Variable type should be or derive from System.FileDocument, but is {0}.", targetVariable.DataType).At(this);
				}
			}
		}

		public override void RenameVariable(string oldName, string newName)
		{
			// Only an exact match is renamed, so renames of other variables leave the target
			// alone.
			if (TargetDocumentVariableName == oldName)
			{
				TargetDocumentVariableName = newName;
			}
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			// Yields zero or one name; an empty name counts as no use.
			if (TargetDocumentVariableName != "")
			{
				yield return TargetDocumentVariableName;
			}
		}

		public override string GetCaption()
		{
			string caption = "Export XML document";
			if (TargetDocumentVariableName != "")
			{
				// For example a target named "MyDoc" gives "Export XML document (MyDoc)".
				caption += string.Format(" ({0})", TargetDocumentVariableName);
			}
			return caption;
		}

		public override IFormPart GetFormPart()
		{
			return new FormPart(this);
		}

		private class FormPart : IFormPart
		{
			private readonly DataType fileDocumentType;
			private readonly FileDocumentExport export;

			public FormPart(FileDocumentExport export)
			{
				this.export = export;
				fileDocumentType = DataType.Object(SystemModule.FileDocumentId, export);
			}

			public void CollectControls(IGroup grp)
			{
				var scopeVariables = from v in export.Container.ScopeVariables where v.DataType.CanBeUsedAs(fileDocumentType) select v.Name;
				grp.AddComboBox("Name",scopeVariables, x => x )
				   .Get(() => export.TargetDocumentVariableName)
				   .Set(v => export.TargetDocumentVariableName = v);
			}

			/// <summary>
			/// Always accepts; an invalid choice is reported later by Check instead.
			/// </summary>
			public bool BeforeCommit()
			{
				return true;
			}
		}
	}
}
