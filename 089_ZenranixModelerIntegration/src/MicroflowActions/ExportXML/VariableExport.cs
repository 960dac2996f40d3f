/*
 * Output method that stores the exported XML in a new String variable named by OutputVariableName.
 * Variable exposes that name as a definition for later steps, and the nested FormPart edits it
 * through a VariableSourceFormPart whose BeforeCommit decides whether the action form may commit.
 * Because it only defines a variable, it reads none and ignores renames of others.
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
using VariableSourceFormPart=Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve.VariableSourceFormPart;

namespace Zenranix.Modeler.Integration.MicroflowActions.ExportXML
{
	[ModelClass("ExportXmlAction", "StringExport")]
	class VariableExport : OutputMethod
	{

		private readonly UndoAware<string> _outputVariableName;

		public VariableExport(ExportXmlAction container)
			: base(container)
		{
			_outputVariableName = new UndoAware<string>(this, "");
		}

		[ModelProperty("OutputVariableName", RetentionType.Maintain)]
		public string OutputVariableName
		{
			get
			{
				return _outputVariableName.Value;
			}
			set
			{
				// The change is recorded through UndoManager as an undoable property change under
				// the given description.
				UndoManager.PropDo(this, "output document variable name", () => _outputVariableName.Value = value);
			}
		}

		public override VariableDefinition Variable
		{
			get
			{
				// A fresh definition on each call that reads and writes OutputVariableName through
				// the pointer, so edits made through the definition also pass the undo-recording
				// setter.
				return VariableDefinition.New(PointerUtil.New(() => OutputVariableName, v => OutputVariableName = v), DataType.String);
			}
		}

		public override void Check(Problems problems)
		{
			// Only an empty name is checked here.
			if (OutputVariableName == "")
			{
				problems.AddError("No variable name specified.").At(this);
			}
		}

		public override void RenameVariable(string oldName, string newName)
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
			return new FormPart(this);
		}

		private class FormPart : IFormPart
		{
			private readonly VariableSourceFormPart formPart;

			public FormPart(VariableExport export)
			{
				formPart = VariableSourceFormPart.New(export.Container, PointerUtil.New(() => export.OutputVariableName, v => export.OutputVariableName = v), () => true, () => DataType.String, "", false);
			}

			public void CollectControls(IGroup grp)
			{
				formPart.CollectControls(grp);
			}

			public bool BeforeCommit()
			{
				return formPart.BeforeCommit();
			}
		}
	}
}
