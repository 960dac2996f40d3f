/*
 * Conflicts between error and normal flows; None is the zero value.
 */
namespace Zenranix.Modeler.Microflows
{
	public enum FlowConflict
	{
		None,
		ErrorFlowToNormalFlow,
		NormalFlowToErrorFlow
	}
}
