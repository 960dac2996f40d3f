namespace Zenranix.Modeler.Core.Background.Activities
{
    /// <summary>
    /// Marker of the arguments a job of an activity runs with; activities and request conditions
    /// tell them apart by their exact type.
    /// </summary>
    public interface IActivityArguments
    {
    }
}
