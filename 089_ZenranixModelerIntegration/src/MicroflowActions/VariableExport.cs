/*
 * An output method for an export XML action that stores the exported XML as a string in a variable
 * named by OutputVariableName. The name is kept undoably through UndoManager.PropDo. Both the
 * Variable definition and the nested form part reach it through a pointer built from its getter
 * and setter, so every edit passes through the same undoable setter. Check reports only an empty
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	[ModelClass("ExportXmlAction", "StringExport")]
	class VariableExport : OutputMethod
	{
		private readonly UndoAware<string> _outputVariableName;

		public VariableExport(ExportXmlAction container) : base(container)
		{
			_outputVariableName = new UndoAware<string>(this, "");
		}




		[ModelProperty("OutputVariableName", RetentionType.Optional)]
		public string OutputVariableName
		{
			get
			{
				return this._outputVariableName.Value;
			}
			set
			{
				UndoManager.PropDo(this, "output document variable name",
					() => { this._outputVariableName.Value = value; });
			}
		}







		public override VariableDefinition Variable
		{
			get
			{
				// Builds a fresh definition on each read, always of type String.
				return VariableDefinition.New(PointerUtil.New(() => OutputVariableName, v => OutputVariableName = v),
					DataType.String);
			}
		}

		public override void  Check(Problems problems)
		{
			if (OutputVariableName == "")
			{
				problems.AddError("No variable name specified.").At(this);
			}
		}

		public override void  RenameVariable(string oldName, string newName)
		{
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			return Enumerable.Empty<string>();
		}

		public override string GetCaption()
		{
			return "Export XML document";
		}

		public override IFormPart GetFormPart()
		{
			// Each call returns a new form part bound to this export.
			return new FormPart(this);
		}

		class FormPart : IFormPart
		{
			private readonly VariableSourceFormPart formPart;

			public FormPart(VariableExport export)
			{
				// The delegates fix the store flag to true and the type to String, so the variable
				// controls always treat the result as a stored string variable.
				formPart = VariableSourceFormPart.New(export.Container, PointerUtil.New(() => export.OutputVariableName, v => export.OutputVariableName = v),
				() => { return true; }, () => DataType.String, "");
			}

			public void CollectControls(IGroup groupBase)
			{
				formPart.CollectControls(groupBase);
			}

			public bool BeforeCommit()
			{
				return formPart.BeforeCommit();
			}
		}
	}
}
