namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// A workflow element that can stand as the action of a boundary event (the timer kinds): the
	/// boundary event helpers create the matching boundary event for it.
	/// </summary>
	public interface IActionBoundaryEvent
	{
	}
}
