/*
 * Holds the message text of a failed distribution operation.
 */
namespace Zenranix.Modeler.Distribution
{
    public class DistributionError
    {
        public string Message { get; }

        public DistributionError(string message)
        {
            Message = message;
        }
    }
}
