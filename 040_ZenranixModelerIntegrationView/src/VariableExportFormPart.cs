/*
 * Edits the output variable name of a variable export by delegating to a VariableSourceFormPart
 * bound to OutputVariableName through a pointer. The part is given a String data type and a
 * predicate that is always true, and controls and commit checks are forwarded unchanged.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class VariableExportFormPart : IFormPart
	{
		private readonly VariableSourceFormPart formPart;

		public VariableExportFormPart(VariableExport export)
		{
			Pointer<string> nameVariable = PointerUtil.New(() => export.OutputVariableName, delegate (string v)
			{
				export.OutputVariableName = v;
			});
			formPart = VariableSourceFormPart.New<ExportAction>(export.Container, nameVariable, () => true, () => DataType.String, null, showOutputType: true, null);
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
