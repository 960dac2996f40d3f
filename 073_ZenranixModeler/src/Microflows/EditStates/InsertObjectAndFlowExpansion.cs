namespace Zenranix.Modeler.Microflows.EditStates
{
	/// <summary>
	/// Determines how to expand a microflow when an object plus a flow are inserted
	/// </summary>
	public class InsertObjectAndFlowExpansion : InsertIntoFlowExpansionBase
	{
		/// <summary>
		/// Executes the expansion. The object is checked for overlap with the contents of the place it is dropped
		/// in and objects are moved to make space for the new object
		/// </summary>
		public void Expand(MicroflowObject insertedObject, SequenceFlow flow)
		{
			// The flow comes from the caller instead of a search, and no acceptance check is made
			// here.
			Flow = flow;
			DoExpand(insertedObject, new DirectionOfFlowDisplacement());
		}
	}
}
