/*
 * Success markers: the non-generic one carries nothing, and the generic one holds the value that
 * IsSuccess and GetValue return.
 */
namespace Zenranix.Modeler.Collaboration.Results
{
    internal class SuccessRequestResult : IRequestResult {}

    internal class SuccessRequestResult<T> : IRequestResult<T>
    {
        public SuccessRequestResult(T value)
        {
            this.Value = value;
        }

        public T Value { get; }
    }
}
