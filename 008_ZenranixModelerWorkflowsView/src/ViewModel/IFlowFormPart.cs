/*
 * Contract for one section of the flow form: controls and OK check.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	internal interface IFlowFormPart
	{
		void CollectControls(IGroup group);

		bool OnOKPressed();
	}
}
