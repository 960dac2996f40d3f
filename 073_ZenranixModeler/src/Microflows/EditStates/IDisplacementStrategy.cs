namespace Zenranix.Modeler.Microflows.EditStates
{
    /// <summary>
    /// Direction in which an object is shifted out of the way; Both shifts on both axes and None
    /// leaves it in place.
    /// </summary>
    public enum Displacement
    {
        None,
        Horizontally,
        Vertically,
        Both
    }

    // Uses a calculation to know to what extent a microflow object is moved and whether this dictates that another object resides in the way.
    public interface IDisplacementStrategy
    {
        /// <summary>
        /// Gets an indication of what the best displacement direction is.
        /// </summary>
        /// <param name="movingObject">Gets the object which is to be displaced.</param>
        /// <param name="overlappingObject">Optional: the object which is overlapping the movingObject.</param>
        /// <param name="flow">The flow that is selected.</param>
        Displacement GetDisplacement(IMicroflowObject movingObject, IMicroflowObject overlappingObject, SequenceFlow flow = null);
    }
}
