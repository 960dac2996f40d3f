/*
 * Step lifecycle states; Pending has value 0, so default(StepState) is Pending.
 */
namespace Zenranix.Modeler.Utility.Progress {

	public enum StepState {
		Pending,
		Running,
		Finished,
		Cancelled,
		Failed
	}

}
