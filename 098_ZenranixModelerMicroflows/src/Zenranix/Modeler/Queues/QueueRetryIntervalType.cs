/*
 * Units for a queue retry interval: seconds, minutes or hours.
 */
namespace Zenranix.Modeler.Queues;

public enum QueueRetryIntervalType
{
    Seconds,
    Minutes,
    Hours
}
