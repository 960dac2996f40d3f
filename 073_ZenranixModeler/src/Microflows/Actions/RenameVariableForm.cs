/*
 * Dialog spec for renaming a variable. It wraps an OutputVariableFormPart bound to the given
 * microflow and name pointer, shows that part's controls, and closes on OK only when the part's
 * own check succeeds.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	class RenameVariableForm : DefaultFormSpec
	{
		private readonly OutputVariableFormPart outputVariableFormPart;

		public RenameVariableForm(MicroflowBase microflow, Pointer<string> namePointer)
		{
			outputVariableFormPart = new OutputVariableFormPart(microflow, namePointer);
		}
		
		public override string Title => "Rename Variable";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			outputVariableFormPart.CollectControls(grp);
		}

		public override bool OnOKPressed()
		{
			// When ShowErrorDialog returns true for the part's result, OK is refused and the
			// dialog stays open.
			if (ResultUtil.ShowErrorDialog(outputVariableFormPart.OnOKPressed()))
				return false;

			return base.OnOKPressed();
		}
	}
}
