/*
 * Converts a retry interval to seconds according to its unit. For example, 5 Minutes gives 300 and
 * 2 Hours gives 7200.
 */
namespace Zenranix.Modeler.Queues;

public static class QueueRetryIntervalTypeExtensions
{
    public static long ToSeconds (this QueueRetryIntervalType intervalType, int interval)
    {
        switch (intervalType)
        {
            case QueueRetryIntervalType.Seconds:
                return interval;
            case QueueRetryIntervalType.Minutes:
                return interval * 60;
            case QueueRetryIntervalType.Hours:
                return interval * 60 * 60;
            // Enum values other than the three units, such as an undefined cast value, throw
            // instead of returning.
            default:
                throw new System.Exception($"Unsupported interval type: {intervalType}");
        }
    }
}
