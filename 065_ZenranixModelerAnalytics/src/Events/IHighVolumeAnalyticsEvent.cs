namespace Zenranix.Modeler.Analytics.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// An event kept as a type name plus key/value details; the dictionary form is what consumers
    /// read.
    /// </summary>
    public interface IHighVolumeAnalyticsEvent
    {
        /// <summary>
        /// The type of the event
        /// </summary>
        string EventType { get; }

        /// <summary>
        /// The event details as a dictionary of key value pairs.
        /// </summary>
        /// <returns>Dictionary containing detailed information about the event</returns>
        Dictionary<string, object> ToDictionary();
    }
}
