namespace Zenranix.Modeler.Core.Background.Events
{
    /// <summary>
    /// Marks an event about the scheduler itself; the scheduler does not hand such events to the job pool.
    /// </summary>
    interface IInfrastructureEvent
    {
    }
}
