namespace Zenranix.Modeler.ObleVio.LogicBot.Analytics
{
    /// <summary>
    /// A service that sends analytics events by itself (on settings saves) once it is created;
    /// callers only need it to exist.
    /// </summary>
    public interface IAnalyticLogger
    {
    }
}
